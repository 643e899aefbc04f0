/*
 * Toggles a pause menu with Escape and stores the paused state on the GameManager, which persists
 * across scenes.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    GameManager gameManager;
    public GameObject pauseMenuUI;
    
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameManager.gameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        gameManager.gameIsPaused = false;
    }

    void Pause()
    {
        pauseMenuUI.SetActive(true);
        // A timeScale of 0 freezes physics and deltaTime-scaled motion, but Update still runs, so
        // Escape can resume.
        Time.timeScale = 0f;
        gameManager.gameIsPaused = true;
    }
    
    /// <summary>
    /// Public so a menu button can call it. Application.Quit has no effect in the editor.
    /// </summary>
    public void QuitGame()
    {
        Debug.Log("Game quitted");
        Application.Quit();
    }
}
