using UnityEngine;

/// <summary>
/// Shows objectToActivate only while Q is held inside the parent's Barrier.
/// </summary>
public class Trash : MonoBehaviour
{
    public GameObject objectToActivate;
    public GameObject parent;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden at start so it appears only through the Q check.
        objectToActivate.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (parent.GetComponent<Barrier>().ins == true)
        {
            if (Input.GetKey("q"))
            {
                objectToActivate.SetActive(true);
                print("true");
            }

            // Key release outside the barrier is ignored, so the object can stay shown.
            if (Input.GetKeyUp("q"))
            {
                objectToActivate.SetActive(false);
                print("false");
            }
        }
    }
}
