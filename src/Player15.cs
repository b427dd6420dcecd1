/*
 * Player variant with heart effects. Each turn spawns the turning cube plus a heart that grows to
 * 1.5 scale over 0.5 s and rises five units over 1.5 s. The landing and death effects repeat the
 * base ones unchanged.
 */
using UnityEngine;
using DG.Tweening;

public class Player15 : Player
{
    public GameObject heart;
    /// <summary>
    /// Unlike the base, this leaves the pooled object's rotation as it was.
    /// </summary>
    public override void SpawnCubeOnTurning()
    {
        var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnTurning);
        go.transform.localScale = Vector3.one;
        go.transform.position = transform.position;
    }

    public override void SpawnCubeOnLanding()
    {
        for (int i = 0; i < 5; i++)
        {
            var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnLanding);
            go.transform.localScale = Vector3.one * Mathf.Max(Random.value, 0.2f) * 0.5f;
            go.transform.position = transform.position;
            go.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 10;
        }
    }

    public override void SpawnCubeOnDie()
    {
        for (int i = 0; i < 5; i++)
        {
            var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnDie);
            go.transform.localScale = Vector3.one;
            go.transform.position = transform.position;
            go.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 10;

            go.GetComponent<Rigidbody>().AddTorque(0f, 100f, 200f);
        }
    }

    public override void SpawnCubeOnMoving()
    {
        var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnMoving);
        go.transform.localScale = Vector3.one;
        // Keeps the pooled cube's previous rotation, like this variant's turning effect.
        go.transform.position = transform.position - direction * 0.1f;        
    }

    public override void OnTurnAction()
    {
        SpawnCubeOnTurning();
        SpawnHeart();
    }

    public void SpawnHeart()
    {
        var go = MonoSingleton<GPoolManager>.instance.Spawn(heart);

        go.transform.DOScale(Vector3.one * 1.5f, 0.5f);
        go.transform.position = transform.position;
        go.transform.DOMoveY(transform.position.y + 5f, 1.5f);
        
        // Faces the camera once at spawn and does not track it while rising.
        go.transform.LookAt(Camera.main.transform);

    }
}
