using UnityEngine;

/// <summary>
/// Swaps to the second camera while the player is hiding.
/// </summary>
public class InvisCam : MonoBehaviour
{
    public GameObject cam1;
    public GameObject cam2;
    public GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
        cam1.gameObject.SetActive(true);
        cam2.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Player must carry an interaction component, or this throws every frame.
        if (Player.GetComponent<interaction>().active == true)
        {
            cam1.gameObject.SetActive(false);
            cam2.gameObject.SetActive(true);
        } else if (Player.GetComponent<interaction>().active == false)
        {
            cam1.gameObject.SetActive(true);
            cam2.gameObject.SetActive(false);
        }
    }
}
