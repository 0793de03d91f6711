/*
 * Controls the player robot. Update reads keys, the analog axes and the move flags in Globals,
 * moves the Rigidbody sideways only while the shared onFloorOrLadder flag is set, and counts
 * airborne frames to detect deadly falls. The trigger callbacks sort touched objects by tag into
 * floor, baddy, explosion or booty, and a coolOff timestamp suppresses them briefly after a hit.
 * LoseLife and GetBooty update the Globals state and the HUD, and losing a life reloads the start
 * room or the Menu. Awake runs before Start, so room state is set before the HUD is filled.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    public Rigidbody2D rb;
    public float movespeed;
    /// <summary>
    /// Static and shared with the platform scripts and the menu. Floor and ladder triggers set it;
    /// any trigger exit and LoseLife clear it.
    /// </summary>
    public static bool onFloorOrLadder;
    public Image topBlanker;
    /// <summary>
    /// Counts frames spent airborne above y = -4. More than 20 turns the player onto its side and
    /// marks a splat.
    /// </summary>
    public static int fallCount;
    /// <summary>
    /// Trigger handling is skipped until this time. After a hit it is pushed 250 ms ahead on enter
    /// or 100 ms ahead on stay.
    /// </summary>
    private DateTime? coolOff;
    TimeSpan baddySpan;

    bool splatted;
    int maxFallCount;

    // Start is called before the first frame update
    void Start()
    {

        maxFallCount = 0;
        // A 250 ms cooldown used for deaths from falling off the bottom or from a splat.
        baddySpan = new TimeSpan(0, 0, 0, 0, 250);
        rb = GetComponent<Rigidbody2D>();
        //unity does not always know who GLOBALS is:
        if (Globals.instance == null)
        {
            SceneManager.LoadScene("Menu");

            SceneManager.SetActiveScene(SceneManager.GetSceneByName("Menu"));
            return;
        }
        transform.position = new Vector3(Globals.instance.playerX, Globals.instance.playerY, 0);

        Globals.SetTextOfGameObjectByNameAndCurrentScene("LiveText", Globals.instance.lives.ToString());
        Globals.SetImageColorOfGameObjectByNameAndCurrentScene("CurrentKeyImage", Color.black);

        UpdateBatteryPercentage();

        Globals.instance.moveUp = false;
        Globals.instance.moveRight = false;
        Globals.instance.moveLeft = false;
        Globals.instance.moveDown = false;
        Globals.SetBootyScore();
        coolOff = DateTime.Now;
        splatted = false;
    }
    private void Awake()
    {
        if (Globals.instance == null)
        {
            return;
        }

        Globals.instance.currentScene = SceneManager.GetActiveScene().name;





        SetBootyVisibleOnRoomEnter();
        transform.position = new Vector3(Globals.instance.playerX, Globals.instance.playerY, 0);

    }

    // Update is called once per frame
    void Update()
    {
        float playerScale = 0.8f;

        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");


        // Analog input counts only when the stick is pushed past 95% of its range.
        float axisTol = 0.95f;
        float screenRat = 16f / 9f;
        screenRat = 1.92f;
        float screenRatCut = (float)Screen.width / (float)Screen.height;
        float magicRatio = screenRatCut / screenRat;


        if (Input.GetKey(KeyCode.R) && Globals.instance.testing)
        {


            transform.position = new Vector2(Globals.instance.testStartPos.x, Globals.instance.testStartPos.y);

        }


        if (onFloorOrLadder)
        {
            if (Input.GetKey(KeyCode.LeftArrow) || Globals.instance.moveLeft || horizontal < -axisTol)
            {
                rb.velocity = new Vector2(-movespeed, rb.velocity.y);
                // A negative x scale mirrors the sprite to face left; 0.8 is the normal size.
                transform.localScale = new Vector3(-playerScale, playerScale, 1);
                CleanUpLadder();
            }

            if (Input.GetKey(KeyCode.RightArrow) || Globals.instance.moveRight || horizontal > axisTol)
            {
                rb.velocity = new Vector2(movespeed, rb.velocity.y);
                transform.localScale = new Vector3(playerScale, playerScale, 1);
                CleanUpLadder();
            }


            if (Input.GetKey(KeyCode.DownArrow) || Globals.instance.moveDown || vertical < -axisTol)
            {

            }

            if (Input.GetKey(KeyCode.UpArrow) || Globals.instance.moveUp || vertical > axisTol)
            {
                CleanUpLadder();
            }
        }
        else
        {
            // In the air the player keeps vertical velocity but loses all sideways speed, so there
            // is no steering during a fall.
            rb.velocity = new Vector2(0, rb.velocity.y);

        }

        if (!onFloorOrLadder)
        {

            //falling

            if (transform.position.y > -4f)
            {
                // Counted once per frame, so the fall threshold depends on frame rate. At 60 fps,
                // 21 frames is about 0.35 s.
                fallCount++;
            }
            else
            {
                //player fell off bottom


                coolOff = DateTime.Now + baddySpan;
                // Below y = -4 the player has dropped out of the bottom of the room.
                LoseLife();
            }
        }
        else
        {
            // A splat set during a long fall costs a life on the first grounded frame.
            if (splatted)
            {
                coolOff = DateTime.Now + baddySpan;
                LoseLife();
            }
            //reset fallCount
            fallCount = 0;
        }

        if (fallCount > 20)
        {
            // rotation.z is a quaternion component, which stays 0 while there is no turn about z,
            // so the -90 degree turn happens once per fall.
            if (transform.rotation.z == 0)
            {
                transform.Rotate(0, 0, -90);
                splatted = true;
            }
        }

        if (fallCount > maxFallCount)
        {
            maxFallCount = fallCount;
        }

        if (Input.GetKey(KeyCode.Q))
        {
            maxFallCount = 0;
        }

        //random drone activate:
        {
            // The int overload gives 0 to 7499, so there is a 1 in 7500 chance per frame. At 60
            // fps that is about once every two minutes, and only while no drone is active.
            int roll = Mathf.RoundToInt(UnityEngine.Random.Range(0, 7500));

            if (roll == 50 && Drone.isActive == false)
            {
                Drone.StartDrone();
            }
        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        string tagID = collision.gameObject.tag;
        string type = Globals.GetObjectFromName(tagID);
        int objectNum = Globals.GetNumberFromName(tagID);

        DateTime now = DateTime.Now;
        // The cooldown check comes before the type switch, so during a cooldown even floor contact
        // is ignored.
        if (coolOff != null && now < coolOff) return;
        TimeSpan span = new TimeSpan(0, 0, 0, 0, 250);

        if (type == null) return;

        switch (type)
        {

            case "UNTAGGED":           //floor or ladder...
                onFloorOrLadder = true;
                break;
            // EXPLOSION falls through and is handled like BADDY.
            case "EXPLOSION":

            case "BADDY":
                coolOff = DateTime.Now + span;
                LoseLife();
                break;

            case "BOOTY":
                GetBooty(collision, objectNum);
                break;

        }
    }

    private void GetBooty(Collider2D collision, int objectNum)
    {
        // This flag keeps the item hidden when the room is entered again; see
        // SetBootyVisibleOnRoomEnter.
        Globals.instance.booty[Globals.instance.currentRoom, objectNum].collected = true;

        Globals.SetBootyScore();
        UpdateBatteryPercentage();

        {
            // The seed is Time.time rounded to whole seconds, so pickups within the same rounded
            // second get the same roll, and the reseed also feeds the drone roll in Update.
            // Rounding a value between 1 and 3 gives 2 for about half the range, so about half of
            // pickups move Bomb_0 onto the item and arm it.
            UnityEngine.Random.InitState(Mathf.RoundToInt(Time.time));
            int intRoll = Mathf.RoundToInt(UnityEngine.Random.Range(1f, 3f));

            if (intRoll == 2)
            {
                GameObject bomb0 = GameObject.FindGameObjectWithTag("Bomb_0");

                bomb0.transform.position = collision.transform.position;

                Globals.PlaySound(Globals.SFX.TICK);
                Bomb.SetBombActive();
            }
        }

        collision.gameObject.SetActive(false);
    }


    void OnTriggerStay2D(Collider2D collision)
    {
        string tagID = collision.gameObject.tag;
        string type = Globals.GetObjectFromName(tagID);
        int objectNum = Globals.GetNumberFromName(tagID);

        DateTime now = DateTime.Now;
        if (coolOff != null && now < coolOff) return;
        // Stay fires on every physics step while overlapping, so it keeps the grounded flag set
        // and repeats hits once the shorter 100 ms cooldown lapses.
        TimeSpan span = new TimeSpan(0, 0, 0, 0, 100);

        if (type == null) return;

        switch (type)
        {
            case "UNTAGGED":           //floor or ladder...
                onFloorOrLadder = true;
                break;

            case "BADDY":
            case "EXPLOSION":
                coolOff = DateTime.Now + span;
                LoseLife();
                break;

            case "BOOTY":
                GetBooty(collision, objectNum);
                break;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        string tagID = collision.gameObject.tag;
        string type = Globals.GetObjectFromName(tagID);
        int objectNum = Globals.GetNumberFromName(tagID);

        TimeSpan span = new TimeSpan(0, 0, 0, 0, 500);
        // Any exit clears the grounded flag, whatever the object was; an overlap that remains
        // restores the flag on its next stay event.
        onFloorOrLadder = false;
    }




    /// <summary>
    /// Static so it can be called without a player reference. It clears the held key, decrements
    /// lives and reloads a room, which rebuilds this script with splatted cleared by Start.
    /// </summary>
    public static void LoseLife()
    {

        Globals.instance.doUpdate = false;
        //remove latent keys:
        Globals.instance.currentKey = 0;
        Globals.SetImageColorOfGameObjectByNameAndCurrentScene("CurrentKeyImage", Color.black);

        Globals.instance.playerX = Globals.instance.firstStartPos.x;
        Globals.instance.playerY = Globals.instance.firstStartPos.y;

        Globals.instance.lives--;




        Globals.PlaySound(Globals.SFX.ROBOT_DEATH);
        onFloorOrLadder = false;
        Globals.instance.doUpdate = true;


        // At zero or fewer lives the HUD shows <DEAD> and the Menu loads. Otherwise the player
        // restarts in the first room, or in the test room when testing.
        if (Globals.instance.lives <= 0)
        {
            Globals.SetTextOfGameObjectByNameAndCurrentScene("LiveText", "<DEAD>");
            Globals.instance.LoadScene("Menu");
        }
        else if (!Globals.instance.testing)
        {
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



    private void SetBootyVisibleOnRoomEnter()
    {

        // Tags run from Booty_1 to Booty_10, matching the second index of the booty array for the
        // current room. FindGameObjectWithTag returns only active objects, so tags not present in
        // the room are skipped.
        for (int i = 1; i < 11; i++)
        {

            GameObject bmp = GameObject.FindGameObjectWithTag("Booty_" + i.ToString());
            if (bmp != null)
            {
                bmp.SetActive(!Globals.instance.booty[Globals.instance.currentRoom, i].collected);

            }
        }
    }

    private void UpdateBatteryPercentage()
    {
        float realBooty = Globals.instance.bootyCount;
        // The bar's x scale is the collected fraction. For example, 50 batteries give 0.4 and the
        // text Batteries: 50/125.
        float maxBooty = 125;
        float fraction = realBooty / maxBooty;

        Globals.SetTextOfGameObjectByNameAndCurrentScene("BatteryText", "Batteries: "
            + Mathf.RoundToInt(realBooty).ToString() + "/" + Mathf.RoundToInt(maxBooty));
        Globals.SetImageScaleOfGameObjectByNameAndCurrentScene("BatteryPercImage", new Vector3(fraction, 1, 1));


    }
    private void CleanUpLadder()
    {
        // Ladder tops sit at y = 3.7, 1.7 and -0.3, and a player less than 0.2 below one is
        // snapped up onto it. For example, y = 1.55 passes the i = 1 check and becomes 1.7.
        for (int i = 0; i < 3; i++)
        {

            float y = (3.7f - i * 2);
            if (transform.position.y > y - 0.2f)
            {
                if (transform.position.y < y)
                {
                    transform.position = new Vector2(transform.position.x, y);
                }
            }
        }
    }
}
