/*
 * Exit door that sends the player to another room scene when the player stands in its trigger on a
 * floor or ladder and presses up by arrow key, on-screen control or stick. Awake and Start record
 * the active scene name and its room number in Globals, or load the Menu scene when no Globals
 * instance exists. Before loading, the held key is cleared and the destination coordinates are
 * written to Globals.playerX and playerY.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BigDoor : MonoBehaviour
{
    public int destRoom;
    public Vector2 destPosition;

    void Start()
    {
        if (Globals.instance == null)
        {
            SceneManager.LoadScene("Menu");
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("Menu"));
            return;
        }

        Globals.instance.currentScene = SceneManager.GetActiveScene().name;
        Globals.instance.currentRoom = Globals.GetNumberFromName(Globals.instance.currentScene);
    }

    void Awake()
    {
        if (Globals.instance == null)
        {
            SceneManager.LoadScene("Menu");
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("Menu"));
            return;
        }

        Globals.instance.currentScene = SceneManager.GetActiveScene().name;
        Globals.instance.currentRoom = Globals.GetNumberFromName(Globals.instance.currentScene);
    }

    void Update()
    {
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        float hAxis = Input.GetAxis("Horizontal");
        float vAxis = Input.GetAxis("Vertical");
        // Only a vertical stick value above 0.95 counts as pressing up.
        float range = 0.95f;

        if (collision.tag == "Player" && PlayerScript.onFloorOrLadder)
        {
            if (Input.GetKey(KeyCode.UpArrow) || (Globals.instance.moveUp) || vAxis > range)
            {
                int inDoorNum = Globals.GetNumberFromName(tag);

                // Going through a big door drops the held key, and the key indicator image is
                // reset to black.
                Globals.instance.currentKey = 0;

                Globals.SetImageColorOfGameObjectByNameAndCurrentScene("CurrentKeyImage", Color.black);

                Globals.instance.playerX = destPosition.x;
                Globals.instance.playerY = destPosition.y;

                // Entering room 21 needs at least 125 collected booty. With fewer, the player
                // loses a life and no scene is loaded, while the destination coordinates written
                // above stay in Globals.
                if (destRoom == 21 && Globals.instance.bootyCount < 125)
                {
                    PlayerScript.LoseLife();
                    return;
                }

                Globals.instance.LoadScene("Room_" + destRoom.ToString());
            }
        }
    }
}
