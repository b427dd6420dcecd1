/*
 * Player variant adding nothing; it relies wholly on base behaviour.
 */
using UnityEngine;
using DG.Tweening;

public class Player05 : Player
{

}
