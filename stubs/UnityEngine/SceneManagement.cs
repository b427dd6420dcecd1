// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): scenes are the
// ones the host registered by name; the load happens at the start of the next frame.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get { return progress >= 1f; } }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Null for a name that is not registered.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.HasScene(sceneName)) return null;
            var op = new AsyncOperation();
            Engine.RequestScene(sceneName);
            Engine.After(0, () => op.progress = 1f);
            return op;
        }
    }
}
