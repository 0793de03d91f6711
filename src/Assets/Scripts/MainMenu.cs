/*
 * Drives the title screen. The button handlers only raise flags, and Update turns each flag into a
 * 90-degree flip between the main panel and the credits or instructions panel, spread over 45
 * frames. StartGame resets the shared Globals state and the static player state, then loads the
 * first room, or the configured test room when testing is on. Releasing Jump starts a game from
 * any panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject mainMenuPanel;
    public GameObject creditsPanel;
    public GameObject instructionsPanel;
    /// <summary>
    /// The four flip flags share rotateCount, and whichever flip finishes resets it to 0. Two flips
    /// running together would each advance it in the same frame.
    /// </summary>
    bool rotatingCredits;
    bool rotatingMainFromCredits;
    bool rotatingMainFromInstructions;
    bool rotatingInstructions;
    int rotateCount;

    /// <summary>
    /// Toggled by Cheat and read only when a game starts, where it chooses 999 lives instead of 3.
    /// </summary>
    private bool nineNineNineLives;
    void Start()
    {
        Globals.PlaySound(Globals.SFX.MENU_MUSIC);

    }



    public void CreditsButton()
    {
        rotatingCredits = true;
    }



    public void BackButton()
    {
        rotatingMainFromCredits = true;

    }

    public void BackFromInstructions()
    {
        rotatingMainFromInstructions = true;
    }


    public void InstructionsButton()
    {
        rotatingInstructions = true;

    }



    public void Cheat()
    {
        nineNineNineLives = !nineNineNineLives;
    }


    public void StartGame()
    {
        if (!nineNineNineLives)
        {
            Globals.instance.lives = 3;
        }
        else
        {
            Globals.instance.lives = 999;
        }
        Globals.instance.bootyCount = 0;

        Globals.instance.currentKey = 0;

        Globals.instance.resetDoors();



        // These statics survive scene loads, so a new game must clear the fall progress and
        // grounded flag left over from the last run.
        PlayerScript.fallCount = 0;
        PlayerScript.onFloorOrLadder = false;

        Globals.StopSound();

        if (!Globals.instance.testing)
        {
            // The position is stored in Globals before loading because the player script reads
            // playerX and playerY when the room scene starts.
            Globals.instance.playerX = Globals.instance.firstStartPos.x;
            Globals.instance.playerY = Globals.instance.firstStartPos.y;
            Globals.instance.LoadScene("Room_1");
        }
        else
        {
            Globals.instance.playerX = Globals.instance.testStartPos.x;
            Globals.instance.playerY = Globals.instance.testStartPos.y;
            Globals.instance.LoadScene("Room_" + Globals.instance.testStartRoom.ToString());
        }
    }


    // Update is called once per frame
    void Update()
    {

        // This check comes before the flip flags, so releasing Jump starts the game even in the
        // middle of a flip.
        if (Input.GetButtonUp("Jump"))
        {

            StartGame();


        }
        if (rotatingCredits)
        {
            rotateCount++;
            // Each flip turns 2 degrees per frame about the x axis, so 45 frames give 90 degrees.
            // Here the incoming panel turns by -2 and the main panel by +2, and the return flips
            // undo this.
            creditsPanel.transform.Rotate(new Vector3(-2, 0, 0));
            mainMenuPanel.transform.Rotate(new Vector3(2, 0, 0));
            if (rotateCount >= 45)
            {
                rotatingCredits = false;
                rotateCount = 0;
            }
        }
        if (rotatingMainFromCredits)
        {
            rotateCount++;
            creditsPanel.transform.Rotate(new Vector3(2, 0, 0));
            mainMenuPanel.transform.Rotate(new Vector3(-2, 0, 0));
            if (rotateCount >= 45)
            {
                rotatingMainFromCredits = false;
                rotateCount = 0;
            }
        }

        if (rotatingMainFromInstructions)
        {
            rotateCount++;
            instructionsPanel.transform.Rotate(new Vector3(2, 0, 0));
            mainMenuPanel.transform.Rotate(new Vector3(-2, 0, 0));
            if (rotateCount >= 45)
            {
                rotatingMainFromInstructions = false;
                rotateCount = 0;
            }
        }

        if (rotatingInstructions)
        {
            rotateCount++;
            instructionsPanel.transform.Rotate(new Vector3(-2, 0, 0));
            mainMenuPanel.transform.Rotate(new Vector3(2, 0, 0));
            if (rotateCount >= 45)
            {
                rotatingInstructions = false;
                rotateCount = 0;
            }
        }
    }
}
