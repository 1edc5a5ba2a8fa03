// A plain stand-in for the Unity engine: scene loading from the scenes listed with Engine.AddScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings
        {
            get { return Engine.scenes.Count; }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.active < 0 ? "" : Engine.scenes[Engine.active].name, buildIndex = Engine.active };
        }

        public static void LoadScene(string sceneName)
        {
            // Only an exact listed name matches; Unity also accepts a scene's path.
            int index = Engine.scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' is not in the build");
            else Engine.pending = index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Count) Debug.LogError("No scene with build index " + sceneBuildIndex);
            else Engine.pending = sceneBuildIndex;
        }
    }
}
