/*
 * Kills the player on first entering this trigger. It records the death, plays Vroum on the
 * assigned animator, runs Mort's sequence named by methodeDeMort and stops movement.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
    public string methodeDeMort;
    Mort mort;
    MovementPlayer movementPlayer;
    GameManager gameManager;
    public Animator animator;
    
    void Start()
    {
        mort = GameObject.FindWithTag("Player").GetComponent<Mort>();
        movementPlayer = GameObject.FindWithTag("Player").GetComponent<MovementPlayer>();
        gameManager = FindObjectOfType<GameManager>();
    }
    
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider collision)
    {
        // The playerIsDead check blocks a second death until Mort clears the flag before the next
        // scene loads.
        if (collision.CompareTag("Player") && gameManager.playerIsDead == false)
        {
            GameManager.PlayerDied();
            animator.Play("Vroum");
            mort.mort(methodeDeMort);
            movementPlayer.CanMove = false;
            
        }
    }
}
