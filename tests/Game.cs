using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh for a test and plays it as the start does, a line of input a frame.
public static class Game
{
    private static Dictionary<FieldInfo, object> loaded;

    public static void Start()
    {
        // the scripts and the engine keep static state: each test starts from what it holds when the game loads
        loaded ??= new[] { typeof(Globals), typeof(Engine) }.SelectMany(type => type.Assembly.GetTypes())
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(field => !field.IsLiteral && !field.IsInitOnly && !field.DeclaringType.Name.StartsWith("<"))
            .ToDictionary(field => field, field => field.GetValue(null));
        foreach ((FieldInfo field, object value) in loaded)
        {
            // A collection held here is the very object the game filled since, so it is emptied
            // rather than restored.
            value?.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(value, null);
            field.SetValue(null, value);
        }

        // A fixed seed makes every random roll repeat from test to test.
        UnityEngine.Random.InitState(0);
        Program.Start();
    }

    public static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Play(line);
        }
    }

    // plays frames of a line until the condition holds, at most a number of them
    public static void PlayUntil(Func<bool> condition, string line = "", int most = 300)
    {
        // The condition is checked before each frame, so none is played if it already holds.
        for (int i = 0; i < most && !condition(); i++)
        {
            Program.Play(line);
        }

        Assert.True(condition());
    }

    public static GameObject Find(string tag) => GameObject.FindGameObjectWithTag(tag);

    public static Vector3 PlayerAt => Find("Player").transform.position;

    public static string Scene => SceneManager.GetActiveScene().name;

    public static string Text(string tag) => Find(tag).GetComponent<Text>().text;

    public static Color ImageColour(string tag) => Find(tag).GetComponent<Image>().color;

    public static AudioSource Sound => Globals.instance.GetComponent<AudioSource>();
}
