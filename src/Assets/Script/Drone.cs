/*
 * Drives a single shared drone. StartDrone seeds the random generator from the rounded game time,
 * picks a side and one of four heights, and places the object tagged Baddy_0 there. Update then
 * flies it across until it passes the opposite edge, moves it to (-12, 0, 1) and clears isActive.
 * All state is static, so StartDrone depends on a Drone's Start having already filled myDrone.
 */
using System;
using UnityEngine;

public class Drone : MonoBehaviour
{
    private static float initSpeed = 3;
    private static float droneLeft = -7.34f;
    private static float droneRight = 8.38f;

    public static bool isActive;
    private static float speed;

    private static float droneX;
    private static float droneY;

    private static GameObject myDrone;

    // Start is called before the first frame update
    void Start()
    {
        myDrone = GameObject.FindGameObjectWithTag("Baddy_0");
    }

    public static void StartDrone()
    {
        // Because the seed is the rounded game time in seconds, two calls within the same rounded
        // second pick the same side and height.
        UnityEngine.Random.InitState(Mathf.RoundToInt(Time.time));

        isActive = true;
        speed = initSpeed;

        // Range(-1, 1) rounded gives -1, 0 or 1. Values up to 0.5 round to 0 or -1, so about 75%
        // of draws start at the right edge moving left, and the rest start at the left edge moving
        // right.
        int randyPartOne = Mathf.RoundToInt(UnityEngine.Random.Range(-1f, 1f));
        if (randyPartOne <= 0)
        {
            speed = -speed;
            droneX = droneRight;
        }
        else
        {
            droneX = droneLeft;
        }

        // Range(1, 4) rounded gives 1 below 1.5 and 4 above 3.5, so heights 1 and 4 each come up
        // about one time in six. Heights 2 and 3 each come up about one time in three.
        int randyPartTwo = Mathf.RoundToInt(UnityEngine.Random.Range(1f, 4f));
        switch (randyPartTwo)
        {
            case 1:
                droneY = -1.92f;
                break;
            case 2:
                droneY = 0.19f;
                break;
            case 3:
                droneY = 2.13f;
                break;
            case 4:
                droneY = 4.20f;
                break;
        }

        myDrone.transform.position = new Vector3(droneX, droneY, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            transform.position = new Vector2(transform.position.x + (speed * Time.deltaTime), transform.position.y);

            // The stop check depends on direction: leftward flight ends at droneLeft and rightward
            // flight at droneRight.
            if (speed < 0)
            {
                if (transform.position.x <= droneLeft)
                {
                    isActive = false;
                }
            }
            else
            {
                if (transform.position.x >= droneRight)
                {
                    isActive = false;
                }
            }

            if (!isActive)
            {
                myDrone.transform.position = new Vector3(-12, 0, 1);
            }
        }
    }
}
