/*
 * Despawns its pooled object back to the pool once the attached AudioSource stops playing.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{

    private AudioSource _audio;
    void Start()
    {
        _audio = GetComponent<AudioSource>();

    }

    void Update()
    {
        if (!_audio.isPlaying)
        {
            GPoolManager.instance.Despawn(gameObject);


        }
    }

}
