// Stands in for the Unity engine's player loop: frames, messages to scripts, plain 2D physics and triggers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // the start builds each scene's objects when it loads
        public static Action<string> buildScene;

        internal static List<GameObject> objects = new List<GameObject>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void RunFrame()
        {
            DateTime frameStart = DateTime.Now;

            foreach (MonoBehaviour script in objects.ToArray().SelectMany(obj => obj.components.OfType<MonoBehaviour>()))
            {
                if (!script.started && IsLive(script.gameObject))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }

            MoveBodies();
            SendTriggers();

            foreach (GameObject obj in objects.ToArray())
            {
                Send(obj, "Update");
            }

            objects.RemoveAll(obj => obj.destroyed);
            Time.time += Time.deltaTime;
            SceneManager.LoadRequestedScene();

            // as a scene loads, its objects wake once they and their fields are all in place
            foreach (GameObject obj in objects.ToArray())
            {
                if (!obj.awake && obj.activeSelf)
                {
                    obj.awake = true;
                    Send(obj, "Awake");
                }
            }

            TimeSpan left = frameStart.AddSeconds(Time.deltaTime) - DateTime.Now;
            if (left > TimeSpan.Zero)
            {
                // Frames are paced to 0.02 seconds of real time to match the fixed Time.deltaTime;
                // Unity's frame length varies.
                Thread.Sleep(left);
            }
        }

        private static bool IsLive(GameObject obj) => obj.activeSelf && !obj.destroyed;

        private static void Send(GameObject obj, string message, params object[] args)
        {
            foreach (Component component in obj.components.ToArray())
            {
                if (IsLive(obj))
                {
                    Call(component, message, args);
                }
            }
        }

        private static void Call(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static IEnumerable<Collider2D> LiveColliders() => objects.Where(IsLive).SelectMany(obj => obj.components.OfType<Collider2D>());

        // gravity and velocity move each body; its solid colliders are pushed out of other solid ones
        private static void MoveBodies()
        {
            foreach (Rigidbody2D body in objects.Where(IsLive).Select(obj => obj.GetComponent<Rigidbody2D>()).Where(body => body != null).ToList())
            {
                Transform transform = body.transform;
                Vector3 position = transform.position;

                // a body standing on something moves with it
                if (body.ground != null)
                {
                    position.x += body.ground.position.x - body.groundAt.x;
                    position.y += body.ground.position.y - body.groundAt.y;
                    body.ground = null;
                }

                // Gravity is a fixed 9.81 per second squared times gravityScale, stepped once per
                // frame, where Unity applies Physics2D.gravity on its fixed physics step.
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                position.x += body.velocity.x * Time.deltaTime;
                position.y += body.velocity.y * Time.deltaTime;
                transform.position = position;

                foreach (Collider2D mine in body.gameObject.components.OfType<Collider2D>().Where(box => !box.isTrigger))
                {
                    foreach (Collider2D other in LiveColliders().Where(box => !box.isTrigger && box.gameObject != body.gameObject))
                    {
                        // Solid boxes are resolved as unrotated boxes, and no collision message
                        // such as OnCollisionEnter2D is sent, unlike Unity.
                        PushOut(body, mine, other);
                    }
                }

                if (body.ground != null)
                {
                    // Landing zeroes the horizontal velocity here; Unity leaves sliding to
                    // friction.
                    body.velocity.x = 0;
                    body.groundAt = body.ground.position;
                }
            }
        }

        // how far two colliders' boxes reach into each other along x and y; negative where they are apart
        private static (float x, float y) Overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position;
            Vector3 q = b.transform.position;
            return ((a.size.x + b.size.x) / 2 - Math.Abs(p.x - q.x), (a.size.y + b.size.y) / 2 - Math.Abs(p.y - q.y));
        }

        private static void PushOut(Rigidbody2D body, Collider2D mine, Collider2D other)
        {
            (float overlapX, float overlapY) = Overlap(mine, other);
            if (overlapX <= 0 || overlapY <= 0)
            {
                return;
            }

            Vector3 position = mine.transform.position;
            float dx = position.x - other.transform.position.x;
            float dy = position.y - other.transform.position.y;
            if (overlapX < overlapY)
            {
                position.x += dx < 0 ? -overlapX : overlapX;
                body.velocity.x = 0;
            }
            else
            {
                position.y += dy < 0 ? -overlapY : overlapY;
                body.velocity.y = 0;
                if (dy > 0)
                {
                    body.ground = other.transform;
                }
            }

            mine.transform.position = position;
        }

        // boxes that meet edge to edge touch, as a body standing on a floor does
        private static bool Touch(Collider2D a, Collider2D b)
        {
            (float overlapX, float overlapY) = Overlap(a, b);
            return overlapX >= -0.001f && overlapY >= -0.001f;
        }

        // a trigger and a collider that touch, one of them on a body, message both objects' scripts
        private static void SendTriggers()
        {
            List<Collider2D> colliders = LiveColliders().ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();

            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && Touch(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }

            foreach ((Collider2D a, Collider2D b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a.gameObject, message, b);
                Send(b.gameObject, message, a);
            }

            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)))
            {
                Send(a.gameObject, "OnTriggerExit2D", b);
                Send(b.gameObject, "OnTriggerExit2D", a);
            }

            touching = now;
        }
    }
}
