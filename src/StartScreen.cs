/*
 * Button handlers that load the next scene by build index, quit, or restart at scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScreen : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame()
    {
        Debug.Log("QUIT!");
        // Application.Quit is ignored in the editor, so the log shows the call happened.
        Application.Quit();
    }

    public void RestartGame()
    {
        SceneManager.LoadScene(2);
    }
}
