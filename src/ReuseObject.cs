/*
 * On each enable, resets Rigidbody motion and starts a tween that waits
 * ALIVE_TIME_FOR_CHARACTER_EMLEMNT, shrinks the object over 0.3 s and returns it to the pool.
 */
using UnityEngine;
using DG.Tweening;

public class ReuseObject : MonoBehaviour
{
    float aliveTime;
    private void OnEnable()
    {        
        DOTween.Sequence()
          .AppendInterval(Constants.ALIVE_TIME_FOR_CHARACTER_EMLEMNT)
          .Append(transform.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
          {
              DisableCube();
          }));

        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }

        // The scale is zeroed after the sequence is built.
        transform.localScale = Vector3.zero;
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    void DisableCube()
    {
        // Guards against despawning an object already deactivated.
        if(gameObject.activeInHierarchy)
            GPoolManager.instance.Despawn(gameObject);
    }
}
