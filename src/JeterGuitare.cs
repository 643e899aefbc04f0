/*
 * Kills the player who stands in this trigger holding the Partition item. The item is unequipped
 * and the death is recorded. The assigned animator then plays ThrowGuitare, Mort runs its sequence
 * and movement stops.
 */
using UnityEngine;

public class JeterGuitare : MonoBehaviour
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

    private void OnTriggerStay(Collider collision)
    {
        // Needs EquipAnObject on the player collider. No key press is required, so the death fires
        // on the first physics step with the item held.
        if (collision.CompareTag("Player") && gameManager.playerIsDead == false && collision.GetComponent<EquipAnObject>().isPartition == true)
        {
            collision.GetComponent<EquipAnObject>().UnequipObjet("Partition");
            
            GameManager.PlayerDied();
            animator.Play("ThrowGuitare");
            mort.mort(methodeDeMort);
            movementPlayer.CanMove = false;
            
        }
    }
}
