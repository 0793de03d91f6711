/*
 * Component on a blocking object that reads its room number from the active scene name at Start.
 * When uiText is assigned, Update clears that text once the time held in myTime has passed.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Blocker : MonoBehaviour
{
    public Text uiText;

    private int roomNum;

    private DateTime? myTime = null;

    // Start is called before the first frame update
    void Start()
    {
        roomNum = Globals.GetNumberFromName(SceneManager.GetActiveScene().name);
    }

    // Update is called once per frame
    void Update()
    {
        if (uiText != null)
        {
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
        string myTag = Globals.GetObjectFromName(collision.tag);
        int myNumber = Globals.GetNumberFromName(collision.tag);
    }
}
