/*
 * Handles keys for the two cutscene scenes, chosen by the active scene's name: E in the opening
 * cutscene loads scene 2, Escape in the final one quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class interaction2 : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The name is read every frame, so the same component works in either scene.
        string sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == "OpeningCutscene")
        {
            print("cutscene1");

            // GetKey is true on every held frame, not only the first press.
            if (Input.GetKey("e"))
            {
                print("E");
                SceneManager.LoadScene(2);
            }
        }

        if (sceneName == "FinalCutscene")
        {
            print("cutscene2");

            if (Input.GetKey(KeyCode.Escape))
            {
                print("Esc");
                Application.Quit();
            }
        }
    }
}
