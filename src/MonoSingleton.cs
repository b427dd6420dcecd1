using UnityEngine;

/// <summary>
/// Gives a component one shared instance: the one in the scene, else one made on a new GameObject.
/// </summary>
/// <remarks>
/// It declares no Awake, so subclasses keep their own.
/// </remarks>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    #region Variables
    static T s_Instance;
    #endregion

    #region Properties
    public static T instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new scene finds its own.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType<T>();
                if (s_Instance == null)
                {
                    s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return s_Instance;
        }
    }
    #endregion
}
