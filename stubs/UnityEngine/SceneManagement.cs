// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). The host lists the
// scenes in build order and builds each scene's objects when it loads, as a scene file would.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static string[] scenesInBuild = new string[0];
        public static System.Action<string> buildScene = name => { };
        static string active, pending;

        /// <summary>
        /// Stores any name unchecked; Unity rejects a scene missing from the build settings.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = scenesInBuild[sceneBuildIndex];
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active, buildIndex = System.Array.IndexOf(scenesInBuild, active) };
        }

        // Runs at the start of the frame after LoadScene.
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            foreach (GameObject gameObject in GameObject.live.ToArray())
            {
                if (!gameObject.kept)
                {
                    gameObject.Destroy();
                }
            }
            active = pending;
            pending = null;
            buildScene(active);
        }
    }
}
