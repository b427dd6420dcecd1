// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): scenes are the
// ones the host registered by name; the load happens at the start of the next frame.
namespace UnityEngine
{
    public class AsyncOperation
    {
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
            Engine.RequestScene(sceneName);
            return new AsyncOperation();
        }
    }
}
