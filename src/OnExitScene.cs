/*
 * While E is held, records the configured direction in the shared SceneInfo asset and loads the
 * named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnExitScene : MonoBehaviour
{
    public string sceneName;
    [SerializeField] public SceneInfo sceneInfo;
    public bool isNextScene = true;

    void Update()
    {
        onKeyDown();
    }

    void onKeyDown()
    {
        if(Input.GetKey("e"))
        {
            // SceneInfo is a ScriptableObject asset, so the value set here outlives the scene
            // change.
            sceneInfo.isNextScene = isNextScene;
            SceneManager.LoadScene(sceneName);
        }
    }
}
