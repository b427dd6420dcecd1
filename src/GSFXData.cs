/*
 * Inspector entry pairing a sound effect clip with its volume, which defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class GSFXData
{
    public string name;
    public AudioClip clip;
    public float volume;

    public GSFXData()
    {
        volume = 1;
    }
}
