// Stands in for the Unity engine: the UI components the scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.Rendering
{
    // PlayerScript imports this namespace and uses nothing of it
    internal static class Rendering
    {
    }
}
