using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This script automatically loads the next scene on start.
/// </summary>
public class GLoading : MonoBehaviour
{
    /// <summary>
    /// Must match a scene name added to Build Settings, or LoadSceneAsync returns null and no scene
    /// loads.
    /// </summary>
    [SerializeField] private string m_NextLevel;

    private AsyncOperation m_Async;

    protected void Start()
    {
        LoadScene();
    }

    /// <summary>
    /// Load to next level.
    /// </summary>
    private void LoadScene()
    {
        // The loaded scene replaces the current one as soon as loading finishes.
        m_Async = SceneManager.LoadSceneAsync(m_NextLevel);
        // error checking just to make sure you've got the settings correct.
        if (m_Async == null)
        {
            Debug.LogError(string.Format("Scene '{0}' not found in the Build Settings.", m_NextLevel));
        }
    }
}
