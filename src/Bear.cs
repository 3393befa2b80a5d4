/*
 * Walks the bear sideways in the direction its x scale faces and turns it around at Border
 * triggers. When it touches a player who carries a brick, it takes the brick away and plays a hit
 * animation and a punch sound.
 */
using UnityEngine;

public class Bear : MonoBehaviour
{
    public float speed = 2.5f;
    public AudioClip punchSound;
    Rigidbody2D myRb;

    void Start()
    {
        myRb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        // A negative x scale gives negative speed, so -1 walks left at 2.5 by default; vertical
        // velocity is kept so gravity still acts.
        myRb.velocity = new Vector2(speed * transform.localScale.x, myRb.velocity.y);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Border"))
        {
            // Flipping the x scale's sign reverses both sprite and walking direction.
            transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
        }
        else if (other.CompareTag("Player"))
        {
            if (other.GetComponent<Player>().hasBrick == true)
            {
                other.GetComponent<Player>().ChangeBrickState(false);
                GetComponent<Animator>().SetTrigger("hit");
                AudioSource.PlayClipAtPoint(punchSound, Camera.main.transform.position);
            }
        }
    }

}
