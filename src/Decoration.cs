/*
 * On each enable, clears leftover Rigidbody motion and schedules the object to shrink away and
 * return to the pool.
 */
using UnityEngine;
using DG.Tweening;

public class Decoration : MonoBehaviour
{
    float aliveTime;
    private void OnEnable()
    {        
        // Waits ALIVE_TIME_FOR_MAP_ELEMENT, then scales to zero over 0.3 s before despawning.
        Sequence mySequence = DOTween.Sequence();
        mySequence.AppendInterval(Constants.ALIVE_TIME_FOR_MAP_ELEMENT)
            .Append(transform.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
            {
                DisableCube();
            }));
        mySequence.SetId("Obstacle");

        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    void DisableCube()
    {
        // Skips despawning an object already deactivated before the tween ended.
        if (gameObject.activeInHierarchy)
            GPoolManager.instance.Despawn(gameObject);
    }
    
}
