using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks the waypoints in list order, driving the "Turn" animator flag from progress.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public float speed = 2f;
    public List<GameObject> waypoints;
    public Animator animator;
    int index = 0;
    public bool reached = false;
    public bool isLoop = true;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Move();

    }

    private void Move()
    {
        // An empty waypoints list throws here on the first frame.
        var currentWP = waypoints[index].transform.position;
        var snailspos = Vector3.MoveTowards(transform.position, currentWP, speed * Time.deltaTime);
        transform.position = snailspos;

        //Check if we have reached waypoint. If yes:
        //  Check if waypoint was the last waypoint in the waypoints list.
        //      If not: move to next waypoint in list
        //      Else, if isLoop is set to true: go back to the first waypoint
        if (Vector3.Distance(transform.position, currentWP) <= 0.05)
        {
            //did we finish
            if (index < waypoints.Count - 1)
            {
                index += 1;
                reached = true;
            }
            else if (isLoop == true)
            { //True condition
                index = 0;
                // Wrapping to the first waypoint clears reached, so "Turn" is false on the leg
                // back to it.
                reached = false;
            }
        }

        if (reached == true)
        {
            animator.SetBool("Turn", true);
        } else
        {
            animator.SetBool("Turn", false);
        }
    }
}
