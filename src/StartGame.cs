/*
 * Shows the loading object, then loads the next scene in build order. GoNext is public so a UI
 * button can call it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    public GameObject loading;
    public void GoNext()
    {
        loading.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
