using UnityEngine;
using Pathfinding;
/// <summary>
/// Flips the sprite to face the direction the path follower wants to move.
/// </summary>
public class EnemyGFX : MonoBehaviour
{
    public AIPath aiPath;

    // Update is called once per frame
    void Update()
    {
        //makes transform (lack of a better word) depending on where we are moving
        if (aiPath.desiredVelocity.x >= 0.01f)
            transform.localScale = new Vector3(-1f, 1f, 1f);
        else if (aiPath.desiredVelocity.x <= -0.01f)
            transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
