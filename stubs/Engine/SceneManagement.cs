// Stand-in for UnityEngine.SceneManagement (Unity is not available here): scenes are the builders registered with Host, loaded at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            int index = Host.s_Scenes.FindIndex(s => s.Key == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            else Host.s_Load = index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.s_Scenes.Count) Debug.LogError("Cannot load scene: Invalid scene with build index: " + sceneBuildIndex);
            else Host.s_Load = sceneBuildIndex;
        }

        public static Scene GetActiveScene() =>
            new Scene { name = Host.s_Active < 0 ? "" : Host.s_Scenes[Host.s_Active].Key, buildIndex = Host.s_Active };
    }
}
