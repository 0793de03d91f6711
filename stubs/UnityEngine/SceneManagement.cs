// Stands in for the Unity engine: scenes, loaded by name at the end of a frame.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene activeScene;
        private static string sceneToLoad;

        public static void LoadScene(string sceneName)
        {
            sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene() => activeScene;

        public static Scene GetSceneByName(string name) => new Scene { name = name };

        // the scene being loaded becomes the active one when it loads
        public static bool SetActiveScene(Scene scene) => scene.name == sceneToLoad || scene.name == activeScene.name;

        // ends the active scene's objects but those kept with DontDestroyOnLoad, and has the start build the new one
        internal static void LoadRequestedScene()
        {
            if (sceneToLoad == null)
            {
                return;
            }

            foreach (GameObject obj in Engine.objects)
            {
                obj.destroyed |= obj.scene.name == activeScene.name;
            }

            Engine.objects.RemoveAll(obj => obj.destroyed);
            activeScene = new Scene { name = sceneToLoad };
            sceneToLoad = null;
            Console.WriteLine("scene: " + activeScene.name);
            Engine.buildScene(activeScene.name);
        }
    }
}
