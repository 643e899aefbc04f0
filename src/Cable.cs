/*
 * Kills the player who stands in this trigger with the Rateau item equipped. The item is
 * unequipped first, then the usual death steps run with methodeDeMort.
 */
using UnityEngine;

public class Cable : MonoBehaviour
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
        // The player collider needs an EquipAnObject component, because GetComponent's result is
        // used directly. Without Rateau equipped, nothing happens.
        if (collision.CompareTag("Player") && gameManager.playerIsDead == false && collision.GetComponent<EquipAnObject>().isRateau == true)
        {
            collision.GetComponent<EquipAnObject>().UnequipObjet("Rateau");
            
            GameManager.PlayerDied();
            mort.mort(methodeDeMort);
            movementPlayer.CanMove = false;
            
        }
    }
}
