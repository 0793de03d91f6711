/*
 * Coloured, numbered door that opens when the player touches it while holding the key with the
 * same number. The opened state lives in Globals.door, indexed by room and door number, so Start
 * hides theDoor if it was opened before. Opening uses up the held key, blacks out the key
 * indicator and plays the door sound. A wrong key, or none, plays the denied sound.
 */
using System;
using UnityEngine;

public class Door : MonoBehaviour
{
    public GameObject theDoor;

    private DateTime? baddyTime = null;

    private SpriteRenderer myRenderer;

    private int roomNum;

    // Start is called before the first frame update
    void Start()
    {
        myRenderer = GetComponent<SpriteRenderer>();
        
        int doorNum = Globals.GetNumberFromName(tag);
        roomNum = Globals.GetNumberFromName(Globals.instance.currentScene);

        // Tags without a number give -1, and tag number 0 is skipped too. Any other number must
        // stay below the 21 x 10 bounds of the door table.
        if (doorNum > 0)
        {
            theDoor.SetActive(!Globals.instance.door[roomNum, doorNum].opened);
            myRenderer.color = Globals.GetColorFromNumber(doorNum);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Any contact starts a 250 ms cooldown, including contacts from non-player objects, so one
        // touch gives at most one open or denied sound.
        if (baddyTime != null && DateTime.Now < baddyTime)
        {
            return;
        }

        TimeSpan ts = new TimeSpan(0, 0, 0, 0, 250);
        baddyTime = DateTime.Now + ts;

        string colliderTag = Globals.GetObjectFromName(collision.tag);
        int colliderNumber = Globals.GetNumberFromName(collision.tag);
        int myNumber = Globals.GetNumberFromName(tag);

        if (collision.tag == "Player")
        {
            // currentKey holds the number of the key carried. Opening sets it back to 0.
            if (Globals.instance.currentKey == myNumber)
            {
                Globals.instance.door[roomNum, myNumber].opened = true;
                // The door is looked up again by its tag Door_N before it is hidden. This search
                // only finds an active object with that tag.
                theDoor = GameObject.FindGameObjectWithTag("Door_" + myNumber.ToString());
                theDoor.SetActive(false);
                Globals.instance.currentKey = 0;
                Globals.SetImageColorOfGameObjectByNameAndCurrentScene("CurrentKeyImage", Color.black);
                Globals.PlaySound(Globals.SFX.DOOR_OPEN);
            }
            else
            {
                Globals.PlaySound(Globals.SFX.ACCESS_DENIED);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
