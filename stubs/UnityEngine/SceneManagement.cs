// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement: SceneManager, Scene):
// a load destroys what is not kept and runs the builder that the host registered for the name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name { get { return sceneName ?? ""; } }
    }

    public static class SceneManager
    {
        internal static Scene active;
        public static Scene GetActiveScene() { return active; }

        /// <summary>The switch happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        /// <summary>Progress reaches 0.9 at once; the scene switches at the end of a frame in which
        /// allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { progress = 0.9f };
            op.onActivate = () => Loop.SwitchScene(sceneName);
            Loop.pendingLoads.Add(op);
            return op;
        }
    }
}
