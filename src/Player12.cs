/*
 * Player variant with no changes to the base Player behaviour.
 */
using UnityEngine;

public class Player12 : Player
{

}
