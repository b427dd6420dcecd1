/*
 * Collectible gem: a Player touch adds one gem, plays haptics and sound, bursts five pooled
 * particles and despawns the gem; untouched gems despawn themselves after 15 seconds.
 */
using UnityEngine;
using DG.Tweening;
using MoreMountains.NiceVibrations;

public class Gem : MonoBehaviour
{
    public GameObject gemParticle;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            MMVibrationManager.Haptic(HapticTypes.LightImpact);
            GAudioManager.instance.PlaySFX(GAudioDefine.SFX.gem);
            PlayerManager.instance.IncreaseGem(1);
            for (int i = 0; i < 5; i++)
            {
                var gem = GPoolManager.instance.Spawn(gemParticle);
                gem.transform.localScale = Vector3.one;
                gem.transform.position = transform.position;
                // Random.onUnitSphere times 5 gives each particle speed 5 in a random direction.
                gem.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 5;
                gem.GetComponent<Rigidbody>().AddTorque(100, 100, 200);
            }
            GPoolManager.instance.Despawn(gameObject);
        }
    }

    private void OnEnable()
    {
        Invoke("DespawnGem", 15);
    }

    void DespawnGem()
    {
        GPoolManager.instance.Despawn(gameObject);
    }

    private void OnDisable()
    {
        // Drops the pending timed despawn once the gem leaves play early.
        CancelInvoke();
    }
}
