/*
 * Loads scene 4 when a collider tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Death : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        print("triggered");
        if (other.tag == "Player")
        {
            SceneManager.LoadScene(4);
        }
    }
}
