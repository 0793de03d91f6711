/*
 * Tints the platform sprite with one of eight colours chosen by the current room number, so rooms
 * 1 and 9 share a colour.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{

    private SpriteRenderer myRenderer;
    private int roomNum;
    // Use this for initialization
    void Start()
    {
        myRenderer = GetComponent<SpriteRenderer>();
        roomNum = Globals.GetNumberFromName(Globals.instance.currentScene);
        myRenderer.color = Globals.GetColorFromNumber(roomNum % 8);
    }
}
