/*
 * Destroys this object when a collider tagged Destroy enters its trigger.
 */
using UnityEngine;

public class DestroyGen : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Destroy"))
        {
            Destroy(gameObject);
        }
    }
}
