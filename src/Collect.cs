/*
 * Clicking this 2D object adds to a shared static meter, plays a sound and destroys the object;
 * once the meter image reads full, scene 5 loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Collect : MonoBehaviour
{
    public AudioClip collectSound;
    public Image CoolMeter;

    /// <summary>
    /// Static, so the total is shared by every Collect instance and survives scene loads.
    /// </summary>
    public static float currentCM = 0f;
    public static float maxCM = 1f;

    void Start()
    {
        CoolMeter.fillAmount = currentCM;
    }
    // Update is called once per frame
    void Update()
    {
        onMouseDown();
    }

    void onMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            Collider2D hit = Physics2D.OverlapPoint(mousePosition);

            if (hit != null && hit.gameObject == gameObject)
            {
                // Thirteen collected objects take the meter from 0 past 1 (13 × 0.077 = 1.001).
                currentCM += 0.077f;
                if (currentCM > 0)
                {
                    print("Incremented! Current Amount: " + currentCM.ToString());
                }
                print("Collected!");
                AudioSource.PlayClipAtPoint(collectSound, transform.position, 0.5f);
                Destroy(gameObject);
            }
            // Runs on every left click in every Collect instance, hit or not; Image clamps
            // fillAmount to 0–1, so once it shows 1 a later click reaches the else branch.
            if (CoolMeter.fillAmount != maxCM)
            {
                CoolMeter.fillAmount = currentCM;
            }
            else
            {
                print("You can't possibly get any cooler than this.");
                SceneManager.LoadScene(5);
            }
        }
    }
}
