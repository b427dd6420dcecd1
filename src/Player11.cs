/*
 * Player variant spacing trail cubes 1.6 units apart, twice the base.
 */
using UnityEngine;

public class Player11 : Player
{
    public override void Init()
    {
        distanceToSpawnCube = 1.6f;
    } 
}
