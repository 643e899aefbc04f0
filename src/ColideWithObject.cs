/*
 * Kills the player who holds E inside this trigger, with no item needed. GameManager records the
 * death, Mort plays the sequence named by methodeDeMort, and movement stops.
 */
using UnityEngine;

public class ColideWithObject : MonoBehaviour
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

    private void OnTriggerStay(Collider collision)
    {
        // GetKey is true on every step the key is held, so the death fires on the first physics
        // step on which all three conditions hold.
        if (Input.GetKey(KeyCode.E) && collision.CompareTag("Player") && gameManager.playerIsDead == false)
        {
            GameManager.PlayerDied();
            mort.mort(methodeDeMort);
            movementPlayer.CanMove = false;
            
        }
    }
}
