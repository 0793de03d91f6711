/*
 * Collectable coloured key that spins about its y axis at a speed picked at random in Start. When
 * the player touches it, keys are swapped: any key already held is made active again in the
 * current room, this key is hidden, and its colour goes to the key indicator. Its number is stored
 * in Globals.currentKey for Door to compare. Start hides a key whose matching door in this room is
 * already recorded as opened.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Key : MonoBehaviour
{
    public GameObject theKey;

    private SpriteRenderer myRenderer;

    private int roomNum;

    private float rotateSpeed;

    // Start is called before the first frame update
    void Start()
    {
        myRenderer = GetComponent<SpriteRenderer>();

        int keyNum = Globals.GetNumberFromName(tag);
        roomNum = Globals.GetNumberFromName(Globals.instance.currentScene);

        // keyNum indexes the same door[room, number] entry as the door it opens, so the table must
        // already be filled by resetDoors.
        if (keyNum > 0)
        {
            theKey.SetActive(!Globals.instance.door[roomNum, keyNum].opened);
            myRenderer.color = Globals.GetColorFromNumber(keyNum);
        }

        rotateSpeed = Random.Range(0.5f, 3.5f);
    }

    /// <summary>
    /// Resources.FindObjectsOfTypeAll also returns inactive objects, which a tag search does not,
    /// so a key hidden with SetActive(false) can be found again. The scene must be named Room_N,
    /// where N is currentRoom.
    /// </summary>
    private GameObject GetHiddenKey(int keyNum)
    {
        GameObject[] allObj = Resources.FindObjectsOfTypeAll<GameObject>();

        foreach (GameObject obj in allObj)
        {
            if (obj.tag == "Key_" + keyNum.ToString())
            {
                if (obj.scene.name == "Room_" + Globals.instance.currentRoom.ToString())
                {
                    return (obj);
                }
            }
        }

        return null;
    }
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        string myTag = Globals.GetObjectFromName(tag);
        int myNumber = Globals.GetNumberFromName(tag);

        if (collision.tag == "Player")
        {
            if (Globals.instance.currentKey != 0)
            {
                GameObject droppedKey;
                droppedKey = GetHiddenKey(Globals.instance.currentKey);
                droppedKey.SetActive(true);
            }

            // This lookup happens before SetActive(false) below because the tag search only sees
            // active objects.
            theKey = Globals.GetObjectFromCurrentRoomByFullTag("Key_" + myNumber);

            Color myColor = Globals.GetColorFromNumber(myNumber);
            Globals.SetImageColorOfGameObjectByNameAndCurrentScene("CurrentKeyImage", myColor);
            Globals.instance.currentKey = myNumber;
            theKey.SetActive(false);
            Globals.PlaySound(Globals.SFX.KEY_COLLECT);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates by rotateSpeed degrees per frame without deltaTime, so the spin rate follows the
        // frame rate.
        transform.Rotate(0, rotateSpeed, 0);
    }
}
