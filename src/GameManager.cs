/*
 * Holds the run-wide state that persists across scenes: lives, the death and pause flags, and the
 * theme music. Hazards call the static PlayerDied, which marks the death and decrements lives.
 * Mort's coroutine later calls playTheme and clears playerIsDead before it loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    public float deathSequenceDuration = 1.5f;
    public int numberOfLifes = 9;
    private static GameManager current;
    private AudioManager audioManager;
    public Text numberOfLifesText;
    float totalGameTime;

    public bool isGameOver;
    
    public bool playerIsDead;
    public bool gameIsPaused;

    private void Awake()
    {
        // Only the first GameManager is kept. Later ones destroy themselves, so the static methods
        // act on the instance holding the running count.
        if (current != null && current != this)
        {
            Destroy(this.gameObject);
            return;
        }

        current = this;
        DontDestroyOnLoad(this.gameObject);

        if (current.numberOfLifesText != null)
        {
            numberOfLifesText.text = "" + numberOfLifes;
        }

    }
    

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();

        playTheme();
    }

    void Update()
    {
        if (isGameOver) { return; }
        // Game time stops accumulating once PlayerWon sets isGameOver.
        totalGameTime += Time.deltaTime;
    }

    public static bool IsGameOver()
    {
        // With no GameManager present, the static methods return without doing anything.
        if (current == null) { return false; }
        return current.isGameOver;
    }

    public static void PlayerDied()
    {
        if (current == null){ return; }
        current.playerIsDead = true;
        current.numberOfLifes -= 1;
        if (current.numberOfLifesText != null)
        {
            current.numberOfLifesText.text = "" + current.numberOfLifes;
        }
    }
    
    public static void PlayerWon()
    {
        if (current == null) { return; }
        current.isGameOver = true;
    }

    /// <summary>
    /// Switches the music at fixed life counts and is checked after each death. Example: starting
    /// at 9 plays Nuit; after the third death lives are 6, so Nuit stops and Aube starts. Counts
    /// between thresholds leave the current track playing.
    /// </summary>
    public void playTheme()
    {
        if (numberOfLifes == 9)
        {
            audioManager.PlayAudio("Nuit");
        }else if (numberOfLifes == 6)
        {
            audioManager.StopAudio("Nuit");
            audioManager.PlayAudio("Aube");
        }else if (numberOfLifes == 3)
        {
            audioManager.StopAudio("Aube");
            audioManager.PlayAudio("Jour");
        }else if (numberOfLifes == 0)
        {
            audioManager.StopAudio("Jour");
            audioManager.PlayAudio("Paradis");
        }
    }

    /// <summary>
    /// Destroys the persistent manager. Unity then treats current as null, so a later Awake can
    /// take over.
    /// </summary>
    public void delete()
    
    {
        Destroy(this.gameObject);
    }
}
