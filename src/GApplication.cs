using UnityEngine;

/// <summary>
/// This class contain global variables.
/// </summary>
public class GApplication : MonoSingleton<GApplication>
{
    public string facebookPage;

    [HideInInspector]
    public string linkInMarket;

    protected void Awake()
    {
        linkInMarket = string.Format("market://details?id={0}", Application.identifier);
    }
}
