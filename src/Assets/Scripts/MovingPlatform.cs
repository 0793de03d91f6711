/*
 * Moves a platform back and forth between start and finish at speed units per second, and its
 * trigger marks the player as grounded while the two overlap.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public Vector3 start;
    public Vector3 finish;
    private Vector3 currentDestination;
    public float speed = 2.0F;

    void Start()
    {
        currentDestination = finish;
    }

    void Update()
    {
        if (!currentDestination.Equals(this.transform.position))
        {
            // MoveTowards lands exactly on the target once it is within one step, so the equality
            // check above eventually holds. At speed 2 and 60 fps, each step is about 0.033 units.
            this.transform.position = Vector2.MoveTowards(this.transform.position, currentDestination, speed * Time.deltaTime);
        }
        else
        {
            if (currentDestination == start)
            {
                currentDestination = finish;
            }
            else
            {
                currentDestination = start;
            }
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            PlayerScript.onFloorOrLadder = true;
        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            PlayerScript.onFloorOrLadder = true;
        }

    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Leaving this trigger clears the shared grounded flag even if the player still
            // overlaps another surface, until that surface's next stay event sets it again.
            PlayerScript.onFloorOrLadder = false;
        }

    }
}
