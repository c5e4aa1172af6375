/*
 * Moves a physics body from the input axes, pins it a fixed height above the ground below, and
 * drives the sprite's animation and facing.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public Animator animator;
    public float speed;
    public float groundDist;
    public LayerMask planeLayer;
    public Rigidbody rb;
    public SpriteRenderer sr;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Rigidbody assigned in the Inspector with this object's own.
        rb = this.gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        Vector3 ray_origin = transform.position;
        // Casting from one unit up lets the ray still hit the ground when the body has sunk
        // slightly into it.
        ray_origin.y = ray_origin.y + 1;
        if (Physics.Raycast(ray_origin, -transform.up, out hit, Mathf.Infinity, planeLayer))
        {
            if (hit.collider != null)
            {
                Vector3 positionAboveGround = transform.position;
                positionAboveGround.y = hit.point.y + groundDist;
                // Writing transform.position snaps the height every frame instead of letting
                // gravity settle it.
                transform.position = positionAboveGround;
            }
        }

        float horizontalMovement = Input.GetAxis("Horizontal");
        float verticalMovement = Input.GetAxis("Vertical");
        Vector3 directionVector = new Vector3(horizontalMovement, 0, verticalMovement);

        // Velocity is replaced, not added, so the body stops as soon as input is zero and its
        // vertical velocity is cleared; full diagonal input gives about 1.41 × speed.
        rb.velocity = directionVector * speed;
        animator.SetFloat("Speed", Mathf.Abs(horizontalMovement));
        // Speed ends as the larger absolute axis value, e.g. 0.3 horizontal and -0.8 vertical give
        // 0.8.
        animator.SetFloat("Speed", Mathf.Max(Mathf.Abs(horizontalMovement), Mathf.Abs(verticalMovement)));
      
        // At zero horizontal input flipX keeps its last value, so the sprite keeps facing the last
        // direction moved.
        if (horizontalMovement != 0 && horizontalMovement < 0)
        {
            sr.flipX = true;
        }else if (horizontalMovement != 0 && horizontalMovement > 0)
        {
            sr.flipX = false;
        }
    }
}
