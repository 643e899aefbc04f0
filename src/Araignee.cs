/*
 * Kills the player when a collider tagged Player enters this trigger. It records the death on
 * GameManager, lets Mort run the sequence named by methodeDeMort, stops movement and plays this
 * object's own fallSpider animation.
 */
using UnityEngine;

public class Araignee : MonoBehaviour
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

    private void OnTriggerEnter(Collider collision)
    {
        // PlayerDied sets playerIsDead, so any further contact before the next scene loads does
        // nothing.
        if (collision.CompareTag("Player") && gameManager.playerIsDead == false)
        {
            GameManager.PlayerDied();
            mort.mort(methodeDeMort);
            movementPlayer.CanMove = false;
            animator.Play("fallSpider");
        }
    }
}
