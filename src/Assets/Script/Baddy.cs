/*
 * Moves an enemy sprite sideways at a constant speed and turns it around when its trigger touches
 * an object whose tag starts with DOOR or BLOCK. Awake and Start both do the same setup: they set
 * the sign of speed from startDirection, take the number in the object's tag to pick its colour,
 * place it at startPos and mirror its x scale to face the way it moves. Start also stamps
 * baddyTime, which later holds a 250 ms cooldown after each turn. When uiText is assigned, BLOCK
 * hits append a short line that Update clears after one second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Baddy : MonoBehaviour
{
    public Text uiText;

    public Vector2 startPos;
    public int startDirection;
    public float speed;

    private DateTime? myTime = null;
    private DateTime? baddyTime = null;

    private int BaddyNum;
    private int roomNum;

    private SpriteRenderer myRenderer;

    void Start()
    {
        float newScaleFactor = 0.8f;

        // Taking the absolute value first means the sign of speed comes only from startDirection.
        // A negative startDirection gives leftward motion, and zero or positive gives rightward,
        // whatever sign was set in the Inspector.
        speed = Math.Abs(speed);

        if (startDirection < 0)
        {
            speed = -speed;
        }

        Globals.instance.currentScene = SceneManager.GetActiveScene().name;

        // GetNumberFromName returns the integer after the first underscore, so tag Baddy_3 gives 3
        // and a magenta tint. A tag without a numeric part gives -1, which maps to black.
        BaddyNum = Globals.GetNumberFromName(tag);
        roomNum = Globals.GetNumberFromName(Globals.instance.currentScene);

        myRenderer = GetComponent<SpriteRenderer>();
        myRenderer.color = Globals.GetColorFromNumber(BaddyNum);

        transform.position = startPos;

        if (speed < 0)
        {
            newScaleFactor = -newScaleFactor;
        }

        // A negative x scale mirrors the sprite while y and z stay at 0.8, so speed -2 gives scale
        // (-0.8, 0.8, 0.8).
        transform.localScale = new Vector3(newScaleFactor, Math.Abs(newScaleFactor), Math.Abs(newScaleFactor));

        baddyTime = DateTime.Now;
    }

    /// <summary>
    /// Same setup as Start except for baddyTime. Because Awake runs first, the object is already
    /// placed, coloured and facing the right way before Start repeats the work.
    /// </summary>
    void Awake()
    {
        float newScaleFactor = 0.8f;

        speed = Math.Abs(speed);

        if (startDirection < 0)
        {
            speed = -speed;
        }

        Globals.instance.currentScene = SceneManager.GetActiveScene().name;

        BaddyNum = Globals.GetNumberFromName(tag);
        roomNum = Globals.GetNumberFromName(Globals.instance.currentScene);

        myRenderer = GetComponent<SpriteRenderer>();
        myRenderer.color = Globals.GetColorFromNumber(BaddyNum);

        transform.position = startPos;

        if (speed < 0)
        {
            newScaleFactor = -newScaleFactor;
        }
             
        transform.localScale = new Vector3(newScaleFactor, Math.Abs(newScaleFactor), Math.Abs(newScaleFactor));
    }

    void Update()
    {
        // X advances by speed units per second scaled by the frame's deltaTime, and y is left as
        // it is.
        transform.position = new Vector2(transform.position.x + (speed * Time.deltaTime), transform.position.y);

        if (uiText != null)
        {
            // myTime is set only on a BLOCK hit. Once one second has passed, the debug text is
            // cleared and the timer is disarmed.
            if (myTime != null)
            {
                if (DateTime.Now >= myTime)
                {
                    myTime = null;
                    uiText.text = string.Empty;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        string colliderTag = Globals.GetObjectFromName(collision.tag);
        int colliderNumber = Globals.GetNumberFromName(collision.tag);
        string myTag = Globals.GetObjectFromName(tag);
        int myNumber = Globals.GetNumberFromName(tag);

        // Within 250 ms of the last DOOR or BLOCK turn, every trigger is ignored. This stops
        // overlapping colliders or a lingering contact from flipping the direction straight back.
        if (baddyTime != null && DateTime.Now < baddyTime)
        {
            return;
        }

        TimeSpan ts = new TimeSpan(0, 0, 0, 0, 250);

        switch (colliderTag)
        {
            case "DOOR":
            case "BLOCK":
                baddyTime = DateTime.Now + ts;
                float newScaleFactor = 0.8f;
                // Reverse direction and mirror the sprite to match, so speed 2 becomes -2 with x
                // scale -0.8.
                float newSpeed = -speed;
                if (newSpeed < 0)
                {
                    newScaleFactor = -newScaleFactor;
                }

                transform.localScale = new Vector3(newScaleFactor, Math.Abs(newScaleFactor), Math.Abs(newScaleFactor));
                speed = newSpeed;

                if (uiText != null)
                {
                    if (colliderTag == "BLOCK")
                    {                       
                        // The text is appended, not replaced, so several hits within a second pile
                        // up. For example, tag Baddy_3 with new speed -2 appends BADDY:3,-2.
                        uiText.text += myTag + ":" + myNumber.ToString();
                        TimeSpan ts1 = new TimeSpan(0, 0, 1);
                        myTime = DateTime.Now + ts1;
                        uiText.text += "," + speed.ToString();
                    }
                }
            break;
            default:
            break;
        }
    }
}
