/*
 * Places pooled obstacles and their ground cubes, tweening each up into place over
 * TIME_DECORATION_TWEEN. PutObstacle puts a random obstacle at the point with one ground cube
 * rising from three units below. PutObstacleByWay picks a random side and shifts everything
 * sideways along the given direction, laying two ground cubes that join the path to the obstacle.
 */
using UnityEngine;
using DG.Tweening;

public class Map : MonoBehaviour
{
    public GameObject[] obstacle;
    public GameObject groundCubeDecoration;
    public GameObject groundCube;
    public Color _color;

    public void PutObstacle(Vector3 pos, Vector3 rot)
    {
        var point = GPoolManager.instance.Spawn(obstacle[Random.Range(0, obstacle.Length)]);
        point.transform.localPosition = pos;
        // The obstacle rises one unit while growing to 1.5 scale.
        point.transform.DOMove(pos + Vector3.up, Constants.TIME_DECORATION_TWEEN);
        point.transform.DOScale(Vector3.one * 1.5f, Constants.TIME_DECORATION_TWEEN);
        point.transform.localEulerAngles = rot;

        var ground = GPoolManager.instance.Spawn(groundCubeDecoration);
        // Starts three units below the target so the cube rises into place.
        ground.transform.localPosition = pos - Vector3.up * 3;
        ground.transform.DOMove(pos, Constants.TIME_DECORATION_TWEEN);
        ground.transform.DOScale(Vector3.one, Constants.TIME_DECORATION_TWEEN);
    }

    public void PutObstacleByWay(Vector3 pos, Vector3 rot, Vector3 direction)
    {
        // With direction (1,0,0) and side -1, the obstacle lands at pos-(2,0,0) and the ground
        // cubes at pos-(1,0,0) and pos-(2,0,0).
        int side = Random.value > 0.5f ? 1 : -1;
        var point = GPoolManager.instance.Spawn(obstacle[Random.Range(0, obstacle.Length)]);
        point.transform.position = pos + direction * 2 * side;
        point.transform.DOMove(pos + Vector3.up + direction * 2 * side, Constants.TIME_DECORATION_TWEEN);
        point.transform.DOScale(Vector3.one * 1.5f, Constants.TIME_DECORATION_TWEEN);
        point.transform.localEulerAngles = rot;

        var ground = GPoolManager.instance.Spawn(groundCubeDecoration);
        ground.transform.position = pos + direction * side - Vector3.up * 3;
        ground.transform.DOMove(pos + direction * side, Constants.TIME_DECORATION_TWEEN);
        ground.transform.DOScale(Vector3.one, Constants.TIME_DECORATION_TWEEN);

        var ground1 = GPoolManager.instance.Spawn(groundCubeDecoration);
        ground1.transform.position = pos + direction * 2 * side - Vector3.up * 3;
        ground1.transform.DOMove(pos + direction * 2 * side, Constants.TIME_DECORATION_TWEEN);
        ground1.transform.DOScale(Vector3.one, Constants.TIME_DECORATION_TWEEN);
    }
}
