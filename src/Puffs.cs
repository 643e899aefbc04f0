/*
 * Plays the Puffs sound while the player holds E inside this trigger.
 */
using UnityEngine;

public class Puffs : MonoBehaviour
{
    AudioManager audioManager;
    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
    }
    
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider collision)
    {
        if (Input.GetKey(KeyCode.E) && collision.CompareTag("Player"))
        {
            // Called on every physics step while E is held, and AudioSource.Play restarts the clip
            // each time.
            audioManager.PlayAudio("Puffs");
        }
    }
}
