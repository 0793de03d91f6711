/*
 * Tints the sprite from the room number. Room_7 gives (7 % 8) + 1 = 8, orange, and Room_8 gives 1,
 * cyan. Room 0, or a name with no number, leaves the colour unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GradientColour : MonoBehaviour
{
    private SpriteRenderer myRenderer;

    private int roomNum;

    // Start is called before the first frame update
    void Start()
    {
        myRenderer = GetComponent<SpriteRenderer>();
        roomNum = Globals.GetNumberFromName(Globals.instance.currentScene);

        if (roomNum > 0)
        {
            myRenderer.color = Globals.GetColorFromNumber((roomNum % 8) + 1);
        }
    }
}
