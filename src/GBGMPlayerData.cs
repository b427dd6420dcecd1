/*
 * Inspector entry describing one background-music player that GAudioManager builds from its type
 * and clips.
 */
using UnityEngine;

[System.Serializable]
public class GBGMPlayerData
{
    public string name;
    public bool collapse;
    public eGBGMPlayerType type;
    public AudioClip[] clips;
    public bool randomIndexWhenPlay;
}
