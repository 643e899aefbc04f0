/*
 * Kills the player who holds E inside this trigger while carrying the Baton item. The item is
 * unequipped, the usual death steps run, and this object's own animator plays fallRushe.
 */
using UnityEngine;

public class Ruche : MonoBehaviour
{
    public string methodeDeMort;
    Mort mort;
    MovementPlayer movementPlayer;
    GameManager gameManager;
    Animator animator;
    
    void Start()
    {
        mort = GameObject.FindWithTag("Player").GetComponent<Mort>();
        movementPlayer = GameObject.FindWithTag("Player").GetComponent<MovementPlayer>();
        gameManager = FindObjectOfType<GameManager>();
        animator = GetComponent<Animator>();
    }
    
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider collision)
    {
        // All four conditions must hold on the same physics step, and the player collider needs an
        // EquipAnObject component.
        if (Input.GetKey(KeyCode.E) &&collision.CompareTag("Player") && gameManager.playerIsDead == false && collision.GetComponent<EquipAnObject>().isBaton == true)
        {
            collision.GetComponent<EquipAnObject>().UnequipObjet("Baton");
            
            GameManager.PlayerDied();
            mort.mort(methodeDeMort);
            movementPlayer.CanMove = false;
            animator.Play("fallRushe");
        }
    }
}
