/*
 * Moves a player sideways with its own keys, lets it climb while touching the climbable layer, and
 * tracks whether it carries a brick. FixedUpdate runs horizontal movement first and skips climbing
 * while a horizontal key is held. Touching a Brick picks it up; touching this player's own
 * building while carrying one adds a stage. ChangeBrickState keeps the flag and the carried-brick
 * sprite in step and is also called by Bear.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float speed = 2f;
    public float climbSpeed = 2f;
    public KeyCode leftButton, rightButton, climbUpButton, climbDownButton;
    public LayerMask climable;
    public bool hasBrick;
    public GameObject brickGizmo;
    Rigidbody2D myRb;
    Collider2D myCollider;
    Animator myAnim;
    /// <summary>
    /// Read once in Start because Climb sets gravity to zero and Movement restores it.
    /// </summary>
    float defaultGravity;

    void Start()
    {
        myRb = GetComponent<Rigidbody2D>();
        myCollider = GetComponent<Collider2D>();
        myAnim = GetComponent<Animator>();
        defaultGravity = myRb.gravityScale;
    }

    private void FixedUpdate()
    {
        if (Movement()) return;
        
        if (myCollider.IsTouchingLayers(climable))
        {
            Climb();
        }
    }

    bool Movement()
    {
        // Restored every step so the player falls again after releasing climb keys or leaving the
        // climbable layer.
        myRb.gravityScale = defaultGravity;
        // Holding both keys cancels to 0, which stops horizontal motion.
        int direction = 0;
        if (Input.GetKey(leftButton))
        {
            direction--;
        }
        if (Input.GetKey(rightButton))
        {
            direction++;
        }
        Mathf.Clamp(direction, -1, 1);
        float velocityX = direction * speed;
        Vector2 myVelocity = new Vector2(velocityX, myRb.velocity.y);

        myRb.velocity = myVelocity;
        if (Input.GetKey(leftButton))
        {
            myAnim.SetBool("Idle", false);
            myAnim.SetBool("Climb", false);
            // Only the scale's sign changes; Mathf.Sign(0) is 1, so holding both keys faces right.
            transform.localScale = new Vector3(Mathf.Sign(direction) * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            return true;
        }
        else if (Input.GetKey(rightButton))
        {
            myAnim.SetBool("Idle", false);
            myAnim.SetBool("Climb", false);
            transform.localScale = new Vector3(Mathf.Sign(direction) * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            return true;
        }
        else
        {
            // Climb is left unchanged here so Climb can decide it.
            myAnim.SetBool("Idle", true);
        }
        return false;
    }

    void Climb()
    {
        int direction = 0;
        if (Input.GetKey(climbDownButton))
        {
            direction--;
        }
        if (Input.GetKey(climbUpButton))
        {
            direction++;
        }
        Mathf.Clamp(direction, -1, 1);

        // With no vertical key, gravity stays at its default, so the player slides or falls.
        if (direction == 0)
        {
            myAnim.SetBool("Climb", false);
            return;
        }

        myRb.gravityScale = 0;
        myAnim.SetBool("Climb", true);
        float velocityY = direction * climbSpeed;
        // Horizontal velocity is kept, which Movement has just set to 0.
        Vector2 myVelocity = new Vector2(myRb.velocity.x, velocityY);

        myRb.velocity = myVelocity;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Brick"))
        {
            Destroy(other.gameObject);
            ChangeBrickState(true);
        }
        if (other.CompareTag("BrickWall"))
        {
            // Only the building assigned to this player accepts its bricks.
            if (other.GetComponent<Building>().myPlayer == gameObject)
            {
                if (hasBrick)
                {
                    ChangeBrickState(false);
                    other.GetComponent<Building>().Build();
                }
            }
        }
    }

    public void ChangeBrickState(bool state)
    {
        hasBrick = state;
        // The carried-brick sprite is shown exactly when hasBrick is true.
        brickGizmo.GetComponent<SpriteRenderer>().enabled = state;
    }
}
