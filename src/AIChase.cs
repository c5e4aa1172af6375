using UnityEngine;

/// <summary>
/// Moves toward the player while within distance, otherwise walks back to the spot it started from.
/// </summary>
public class AIChase : MonoBehaviour
{
    public GameObject player;
    private Transform playerPos;
    private Vector3 currentPos;
    public float speed;
    public float distance;

    // Use this for initialization
    void Start()
    {
        playerPos = player.GetComponent<Transform>();
        // Captured once at Start, so this is the home point it returns to, not a live position.
        currentPos = GetComponent<Transform>().position; //get the current position of the obstacle;
    }

    // Update is called once per frame
    void Update()
    {
        // Distance is compared each frame; a distance of zero or less means it never chases.
        if (Vector3.Distance(playerPos.position, transform.position) < distance) //check distance between player and the obstacle(chicken);
        {
            transform.position = Vector3.MoveTowards(transform.position, playerPos.position, speed * Time.deltaTime); //the direction and speed the chicken will move;
        }
        else
        {
            if (Vector3.Distance(currentPos, transform.position) > 0) //check current position of obstacle(chicken);
                transform.position = Vector3.MoveTowards(transform.position, currentPos, speed * Time.deltaTime); // the direction and speed the chicken will move;
        }
    }
}
