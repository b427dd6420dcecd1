/*
 * Player variant whose only effect is death. Every other hook is empty, and death throws 15 cubes
 * at speed 30 instead of 5 cubes at 10.
 */
using UnityEngine;

public class Player16 : Player
{
    public override void SpawnCubeOnDie()
    {
        for (int i = 0; i < 15; i++)
        {
            var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnDie);
            go.GetComponent<Rigidbody>().AddTorque(0f, 100f, 200f);
            go.transform.localScale = Vector3.one;
            go.transform.position = transform.position;
            go.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 30;
        }
    }
    public override void OnAirAction()
    {
    }

    public override void SpawnCubeOnLanding()
    {
    }

    /// <summary>
    /// Empty, so turns show only the model's rotation.
    /// </summary>
    public override void SpawnCubeOnTurning()
    {
    }

    public override void SpawnCubeOnMoving()
    {
    }

    public override void OnStartToRunAction()
    {
    }
    public override void OnStoreAction()
    {

    }
}
