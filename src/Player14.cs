/*
 * Player variant with musical notes. Each turn spawns two notes facing the camera, time in the air
 * spawns the turn effect, and death scatters 15 random rigNotes prefabs at speed 15.
 */
using UnityEngine;
using DG.Tweening;

public class Player14 : Player
{
    public GameObject[] notes;
    public GameObject[] rigNotes;
    public override void OnAirAction()
    {
        SpawnCubeOnTurning();
    }

    public override void SpawnCubeOnDie()
    {
        for (int i = 0; i < 15; i++)
        {
            // rigNotes and notes must each hold at least one prefab, because an index is picked
            // from their length.
            var go = MonoSingleton<GPoolManager>.instance.Spawn(rigNotes[Random.Range(0, rigNotes.Length)]);
            go.transform.DOScale(Vector3.one, 0.5f);
            go.transform.position = transform.position;
            go.GetComponent<Rigidbody>().AddTorque(0f, 100f, 200f);
            go.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 15;
        }
    }

    void SpawnNote()
    {
        for (int i = 0; i < 2; i++)
        {
            var go = MonoSingleton<GPoolManager>.instance.Spawn(notes[Random.Range(0, notes.Length)]);
            go.transform.DOScale(Vector3.one, 0.5f);
            // Each note appears 0.5 to 1.5 units ahead on world Z and 1 to 1.5 units up.
            go.transform.position = transform.position + Vector3.forward * Random.Range(0.5f, 1.5f) + Vector3.up * Random.Range(1f, 1.5f);
            go.transform.LookAt(Camera.main.transform);
        }
    }

    public override void OnTurnAction()
    {
        SpawnCubeOnTurning();

        SpawnNote();
    }
}
