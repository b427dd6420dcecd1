using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances of prefabs instead of creating and destroying them.
/// </summary>
public class GPoolManager : MonoSingleton<GPoolManager>
{
    #region Variables
    /// <summary>
    /// Every instance made, by the prefab it was made from.
    /// </summary>
    readonly Dictionary<GameObject, List<GameObject>> m_Instances = new Dictionary<GameObject, List<GameObject>>();
    readonly HashSet<GameObject> m_Free = new HashSet<GameObject>();
    #endregion

    #region Public Methods
    /// <summary>
    /// Gives an active instance named as the prefab, a free one when there is one.
    /// </summary>
    public GameObject Spawn(GameObject prefab)
    {
        List<GameObject> instances;
        if (!m_Instances.TryGetValue(prefab, out instances))
        {
            instances = new List<GameObject>();
            m_Instances[prefab] = instances;
        }

        GameObject go = instances.Find(m_Free.Remove);
        if (go == null)
        {
            go = Instantiate(prefab);
            // PlayerSkinCell compares the instance's name with the prefab's.
            go.name = prefab.name;
            instances.Add(go);
        }

        go.transform.SetParent(null);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Returns an instance to the pool, inactive.
    /// </summary>
    public void Despawn(GameObject go)
    {
        m_Free.Add(go);
        go.transform.SetParent(transform);
        go.SetActive(false);
    }

    public void DespawnEverything()
    {
        foreach (var instances in m_Instances.Values)
        {
            foreach (var go in instances)
            {
                if (go != null && !m_Free.Contains(go))
                {
                    Despawn(go);
                }
            }
        }
    }
    #endregion
}
