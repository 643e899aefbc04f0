/*
 * Kills the player on first entering this trigger, with no key press or item needed. It updates
 * the count on GameManager, runs Mort's sequence and stops movement.
 */
using UnityEngine;

public class Banana : MonoBehaviour
{
    public string methodeDeMort;
    Mort mort;
    MovementPlayer movementPlayer;
    GameManager gameManager;
    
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
        // PlayerDied sets playerIsDead, so later entries before the next scene loads are ignored.
        if (collision.CompareTag("Player") && gameManager.playerIsDead == false)
        {
            GameManager.PlayerDied();
            mort.mort(methodeDeMort);
            movementPlayer.CanMove = false;
            
        }
    }
}
