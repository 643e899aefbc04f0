/*
 * Plays the player's death and then advances the level. mort chooses a sound and a player
 * animation from the death name, stops the footstep sound and starts NextLevel. NextLevel waits,
 * plays the canvas transition, updates the theme, clears playerIsDead and loads the next scene by
 * build index. It relies on the AudioManager and GameManager found in Start, so Start must run
 * before mort is called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mort : MonoBehaviour
{
    Animator animator;
    AudioManager audioManager;
    public Animator canvasAnim;
    GameManager gameManager;
    string mortActuelle;
    
    void Start()
    {
        animator = GetComponent<Animator>();
        audioManager = FindObjectOfType<AudioManager>();
        gameManager = FindObjectOfType<GameManager>();
    }

    public void mort(string methode)
    {
        // A null argument keeps the previous death name, so the last sequence plays again.
        if (methode != null)
        {
            mortActuelle = methode;
        }

        // Names must match exactly, including the accent in Araignée. A name with no match only
        // logs, and the level still advances.
        switch (mortActuelle)
        {
            case "Banane":
                Debug.Log("Mort de banane");
                audioManager.PlayAudio("MortBanane");
                animator.Play("DeadBanana");
                break;
            case "Electrocution":
                Debug.Log("Mort de ecectro");
                audioManager.PlayAudio("MortElec");
                animator.Play("Electrocution");
                break;
            case "Bag":
                Debug.Log("Mort de SacPlastique");
                audioManager.PlayAudio("MortSachet");
                animator.Play("Bag");
                break;
            case "Fall":
                Debug.Log("Mort de Noyade");
                audioManager.PlayAudio("MortPont");
                animator.Play("Fall");
                break;
            case "Baies":
                Debug.Log("Mort de Baies");
                audioManager.PlayAudio("MortBaies");
                animator.Play("DeadSpider");
                break;
            case "Abeille":
                Debug.Log("Mort de Abeille");
                audioManager.PlayAudio("MortAbeille");
                animator.Play("Abeilles");
                break;
            case "Araignée":
                Debug.Log("Mort de Araignée");
                audioManager.PlayAudio("MortAraignee");
                animator.Play("DeadSpider");
                break;
            case "Voiture":
                Debug.Log("Mort de Voiture");
                audioManager.PlayAudio("MortVoiture");
                animator.Play("OverRoad");
                break;
            case "Guitare":
                Debug.Log("Mort de Guitare");
                audioManager.PlayAudio("MortGuitare");
                animator.Play("Hit"); 
                break;
            default:
                Debug.Log("Mort par défaut");
                break;
        }

        // Stops the footstep loop in case the player was walking at the moment of death.
        audioManager.StopAudio("Deplacement");
        StartCoroutine("NextLevel");
    }
    
    /// <summary>
    /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 from the pause menu the roughly
    /// 3-second sequence stays held.
    /// </summary>
    IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(2);
        canvasAnim.Play("NextLevel");
        yield return new WaitForSeconds(1);
        // playTheme runs after PlayerDied has lowered the count, so the music follows the
        // remaining lives. playerIsDead is cleared just before the load so the new scene's hazards
        // respond.
        gameManager.playTheme();
        gameManager.playerIsDead = false;
        // Each death loads the next scene in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
