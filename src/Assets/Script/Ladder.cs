/*
 * While a collider stays in the ladder trigger, the player's on-floor-or-ladder flag is set. For
 * the player, velocity is set from input: speed upward for the up arrow, moveUp or an axis above
 * 0.95; minus speed for down; otherwise a small upward 0.22. Horizontal velocity is zeroed in all
 * three cases.
 */
using UnityEngine;

public class Ladder : MonoBehaviour
{
    public int speed;

    void OnTriggerStay2D(Collider2D collision)
    {
        float hAxis = Input.GetAxis("Horizontal");
        float vAxis = Input.GetAxis("Vertical");
        float range = 0.95f;

        // Set for any collider in the trigger, not only the player. BigDoor requires this flag
        // before a door can be used.
        PlayerScript.onFloorOrLadder = true;

        if ((collision.tag == "Player" && Input.GetKey(KeyCode.UpArrow)) || (collision.tag == "Player" && Globals.instance.moveUp) || (collision.tag == "Player" && (vAxis > range)))
        {
            collision.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
        }
        else if ((collision.tag == "Player" && Input.GetKey(KeyCode.DownArrow)) || (collision.tag == "Player" && Globals.instance.moveDown) || (collision.tag == "Player" && (vAxis < -range)))
        {
            collision.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -speed);
        }
        else if (collision.tag == "Player")
        {
            float newspeed = 0.22f;
            collision.GetComponent<Rigidbody2D>().velocity = new Vector2(0, newspeed);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
