/*
 * Destroys this wall when a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class Triggerwall : MonoBehaviour
{
    private bool touched = false;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            touched = true;
        }

        if(touched == true)
        {
            Destroy(gameObject);
        }
    }
}
