/*
 * Kills the player who holds E inside this trigger. It records the death, runs Mort's sequence
 * named by methodeDeMort, stops movement and hides the assigned bag object.
 */
using UnityEngine;

public class Bag : MonoBehaviour
{
    public string methodeDeMort;
    Mort mort;
    MovementPlayer movementPlayer;
    GameManager gameManager;
    public GameObject bag;
    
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
        // OnTriggerStay runs on every physics step while the player is inside, so the playerIsDead
        // check stops the death from repeating after the first call.
        if (Input.GetKey(KeyCode.E) && collision.CompareTag("Player") && gameManager.playerIsDead == false)
        {
            GameManager.PlayerDied();
            mort.mort(methodeDeMort);
            movementPlayer.CanMove = false;
            bag.SetActive(false);
            
        }
    }
}
