/*
 * Fuse timer for a bomb. SetBombActive arms a one-second countdown. When it runs out, Update moves
 * the object tagged Explosion_0 to the bomb's position, moves the bomb to (-12, 0, 0), replaces
 * the current sound with the explosion sound and starts the explosion timer.
 */
using System;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    /// <summary>
    /// These are static, so every Bomb shares one countdown, and a single SetBombActive call arms
    /// them all. The first Update that sees the time expire clears isActive.
    /// </summary>
    private static DateTime endTime;
    private static bool isActive = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public static void SetBombActive()
    {
        isActive = true;

        TimeSpan timeDifference = new TimeSpan(0, 0, 1);
        endTime = DateTime.Now + timeDifference;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive && DateTime.Now >= endTime)
        {
            isActive = false;

            GameObject explosion = GameObject.FindGameObjectWithTag("Explosion_0");
            explosion.transform.position = gameObject.transform.position;

            gameObject.transform.position = new Vector3(-12, 0, 0);

            Globals.StopSound();
            Globals.PlaySound(Globals.SFX.EXPLOSION);

            Explosion.SetExplosionActive();
        }
    }
}
