/*
 * Player variant whose trail and turn effects are the same cube, scaled in over 0.5 s and aligned
 * to the player's rotation. Landing has no effect, and death throws 10 cubes at speed 15.
 */
using UnityEngine;
using DG.Tweening;

public class Player17 : Player
{
    /// <summary>
    /// Empty, so the base trail spacing of 0.8 applies.
    /// </summary>
    public override void Init()
    {
    }
    public override void SpawnCubeOnDie()
    {
        for (int i = 0; i < 10; i++)
        {
            var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnDie);
            go.transform.localScale = Vector3.one;
            go.transform.position = transform.position;           
            go.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 15;
            
            go.GetComponent<Rigidbody>().AddTorque(0f, 100f, 200f);
        }
    }

    public override void SpawnCubeOnMoving()
    {
        var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnMoving);
        go.transform.DOScale(Vector3.one, 0.5f);
        go.transform.eulerAngles = transform.eulerAngles;
        // Placed at the player itself, not behind it as in the base.
        go.transform.position = transform.position;
    }

    public override void SpawnCubeOnTurning()
    {
        SpawnCubeOnMoving();
    }
    public override void OnStoreAction()
    {

    }
    public override void OnStartToRunAction()
    {

    }

    public override void SpawnCubeOnLanding()
    {
    }
}
