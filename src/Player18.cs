/*
 * Player variant whose only visible effect is death: 15 half-size cubes thrown at speed 15 with
 * spin. The trail, turn, landing, store and start hooks are all empty.
 */
using UnityEngine;

public class Player18 : Player
{
    public override void Init()
    {
    }

    public override void SpawnCubeOnDie()
    {
        for (int i = 0; i < 15; i++)
        {
            var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnDie);
            // Half the size of the base death cubes.
            go.transform.localScale = Vector3.one * 0.5f;
            go.transform.position = transform.position;
            go.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 15;

            go.GetComponent<Rigidbody>().AddTorque(0f, 100f, 200f);
        }
    }

    public override void SpawnCubeOnTurning()
    {
    }

    public override void SpawnCubeOnLanding()
    {
    }

    public override void SpawnCubeOnMoving()
    {
    }
    public override void OnStoreAction()
    {

    }
    public override void OnStartToRunAction()
    {

    }
}
