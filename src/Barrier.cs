using UnityEngine;

/// <summary>
/// Flags whether the player is currently inside this trigger volume.
/// </summary>
public class Barrier : MonoBehaviour
{
    public bool ins;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Enter and exit must come in pairs; the flag only tracks the latest event.
            ins = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            ins = false;
        }
    }
}
