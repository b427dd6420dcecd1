using UnityEngine;

/// <summary>
/// A character the player can run with, and its price in gems.
/// </summary>
[System.Serializable]
public class PlayerSkin
{
    public GameObject prefab;
    public int price;
}
