// Stands in for the Unity engine: the components the scripts use, sound and resources.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        internal Transform ground;
        internal Vector3 groundAt;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class Resources
    {
        // a resource is a file in the Resources folder beside the build; the clips are .wav files
        public static T Load<T>(string path) where T : Object, new()
        {
            // Any T is looked up only as a .wav file and returned as a new empty object named
            // after the path, where Unity loads the real asset of that type.
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav")))
            {
                return null;
            }

            return new T { name = path };
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.objects.OfType<T>().ToArray();
        }
    }
}
