/*
 * Map subclass for one theme; adds nothing, all behaviour comes from Map.
 */
using UnityEngine;

public class DesertMap : Map
{

}
