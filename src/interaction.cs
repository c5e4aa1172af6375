using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lets the player hide in or use an interactive object while touching it.
/// </summary>
public class interaction : MonoBehaviour
{
    private Rigidbody m_Rigidbody;
    public Material visible;
    public Material invisible;
    public GameObject Object;
    public bool inside = false;
    public bool active = false;
    RigidbodyConstraints originalConstraints;


    // Start is called before the first frame update
    void Start()
    {
        //Fetch the Rigidbody from the GameObject with this script attached
        m_Rigidbody = GetComponent<Rigidbody>();
        // Saved so the normal constraints can be restored after hiding freezes the body.
        originalConstraints = m_Rigidbody.constraints;
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame while inside, so the prompt, material and constraints reset each
        // frame.
        if (inside == true)
        {
            print("Press E or Q to interact!");
            Object.GetComponent<MeshRenderer>().material = visible;
            // Restoring first means releasing Q unfreezes the player on the next frame.
            m_Rigidbody.constraints = originalConstraints;

            // GetKey is true on every held frame, so holding E keeps calling LoadScene; not while
            // the pause menu is open, or the next scene would start paused with its menu hidden.
            if (Input.GetKey("e") && !PauseMenu.GameIsPaused)
            {
                print("E");
                SceneManager.LoadScene("Trash");
            }

            if (Input.GetKey("q"))
            {
                // Holding Q keeps active true; InvisCam reads it to swap cameras.
                active = true;
                if(active == true)
                {
                    print("Q");
                    Object.GetComponent<MeshRenderer>().material = invisible;
                    //Freeze the Rigidbody's position and rotation
                    m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                }

            }


            // Only cleared while still inside; leaving the trigger with Q held leaves active true.
            if (Input.GetKeyUp("q"))
                active = false;
        }
        
    }

    //Detect when there is a collision starting
    void OnTriggerEnter(Collider other)
    {
        //Check that it is an interactive object
        if (other.gameObject.CompareTag("interactive"))
        {
            // Entering or leaving any interactive trigger sets this, so overlapping ones
            // interfere.
            inside = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        //Check that it is an interactive object
        if (other.gameObject.CompareTag("interactive"))
        {
            inside = false;
        }
    }
}
