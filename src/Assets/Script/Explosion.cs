using System;
using UnityEngine;

public class Explosion : MonoBehaviour
{
    private static DateTime endTime;
    private static bool isActive = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Static state, so one shared timer. The explosion shows for 500 ms, then Update parks it at x
    /// = -12.
    /// </summary>
    public static void SetExplosionActive()
    {
        isActive = true;
        TimeSpan timeDifference = new TimeSpan(0, 0, 0, 0, 500);
        endTime = DateTime.Now + timeDifference;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive && DateTime.Now >= endTime)
        {
            isActive = false;

            gameObject.transform.position = new Vector3(-12, 0, 0);
        }
    }
}
