// Stands in for the Unity engine: objects, components and the scene graph.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroy marks only a whole GameObject, removed at the end of the frame; a component
        /// passed here fails the cast, where Unity destroys just that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).scene = new Scene { name = "DontDestroyOnLoad" };
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Scene scene = SceneManager.GetActiveScene();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal bool awake;
        internal bool destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, as Unity sends them.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// An undefined tag gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(obj => obj.activeSelf && obj.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(obj => obj.activeSelf && obj.tag == tag).ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Transform parent;

        // turns about the object's own axes, z first, then x, then y
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.AngleAxis(yAngle, 0, 1, 0) * Quaternion.AngleAxis(xAngle, 1, 0, 0) * Quaternion.AngleAxis(zAngle, 0, 0, 1);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers.x, eulers.y, eulers.z);
        }
    }
}
