/*
 * Counts a float down each frame, shows it as minutes and seconds, and loads scene 4 once it runs
 * out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Timer : MonoBehaviour
{
    public TMP_Text Clock;
    public float countdown;
    bool counting;

    void Start()
    {
        counting = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (counting == true)
        {
            if (countdown > 0)
            {
                countdown -= Time.deltaTime;
                updateTimer(countdown);
            }
            else
            {
                Debug.Log("Time's up boi!'");
                countdown = 0;
                // Clearing counting stops this branch from running again before the scene switch
                // completes.
                counting = false;
                SceneManager.LoadScene(4);
            }
        }
    }
    void updateTimer (float current)
    {
        // Adding one shows the remaining time rounded up: 59.2 s shows 01 : 00, and 0.5 s shows 00
        // : 01.
        current += 1;
        float min = Mathf.FloorToInt(current / 60);
        float sec = Mathf.FloorToInt(current % 60);

        Clock.text = string.Format("{0:00} : {1:00}", min, sec);
        
    }
}
