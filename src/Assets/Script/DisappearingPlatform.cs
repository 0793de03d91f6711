/*
 * Switches a platform on and off every switchMilliseconds by shifting it 100 units along x and
 * back. The object stays active, so its Update keeps running. Its colour comes from the room
 * number modulo 8.
 */
using System;
using UnityEngine;

public class DisappearingPlatform : MonoBehaviour
{
    public int switchMilliseconds;
    private SpriteRenderer myRenderer;

    private int roomNum;

    private System.DateTime nextSwitch;   
    public bool isVisibleToStart;     
    private System.TimeSpan ts;
    private TimeSpan switchTimeSpan = new TimeSpan();

    // Start is called before the first frame update
    void Start()
    {
        ts = new System.TimeSpan(0, 0, 0, 0, switchMilliseconds);

        myRenderer = GetComponent<SpriteRenderer>();
        roomNum = Globals.GetNumberFromName(Globals.instance.currentScene);
        // Room_11 gives 11 % 8 = 3, which is magenta. Rooms 8 and 16 give 0, which is light grey.
        myRenderer.color = Globals.GetColorFromNumber(roomNum % 8);

        nextSwitch = DateTime.Now + ts;

        if (isVisibleToStart)
        {
            return;
        }

        // Starting hidden means starting 100 units to the left. From here on isVisibleToStart
        // tracks the current state, and each shift must match this 100 to return to the placed
        // position.
        transform.position = new Vector2(transform.position.x - 100, transform.position.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (DateTime.Now >= nextSwitch)
        {
            // The next switch is timed from now, not from the previous deadline, so a late frame
            // pushes the whole schedule later.
            nextSwitch = DateTime.Now + ts;

            isVisibleToStart = !isVisibleToStart;

            if (isVisibleToStart)
            {
                transform.position = new Vector2(transform.position.x + 100, transform.position.y);
            }
            else
            {
                transform.position = new Vector2(transform.position.x - 100, transform.position.y);
            }
        }
    }
}
