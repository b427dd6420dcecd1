using UnityEngine;

/// <summary>
/// Every value is const, so it is baked into each caller at compile time and cannot be changed at
/// runtime or from the Inspector.
/// </summary>
public static class Constants
{
    // Map Generator
    public const float DISTANCE_FROM_GROUND = 0.6f;
    public const float SMALL_CIRCLE_SCALE = 0.3f;
    public const float DEFAULT_PLAYER_SPEED = 8;
    public const int MAX_GROUND_CUBE = 15;
    /// <summary>
    /// This counts cubes but is declared as float, so an int counter compared against it is
    /// converted to float.
    /// </summary>
    public const float NUMBER_OF_CUBE_TO_CHANGE_ENVIROMENT = 40;
    // Map Generator - Ground Cube
    public const float GROUND_CUBE_WIDTH = 2;
    public const float PERCENT_DONT_MAKE_EMTY_SPACE = 1.1f; // Prevents cubes from positioning themselves next to each other
    public const float GROUND_CUBE_OFFSET_X = 3.5f;
    public const float GROUND_CUBE_OFFSET_Y = 1.5f;

    // Level 
    public const int SCORE_TO_MAX_LEVEL = 250;

    // Poolable
    public const float TIME_DECORATION_TWEEN = .5f;

    // General
    public const float CHANGE_VIEW_DURATION = 2;          // This constant used in animation
    public const float ALIVE_TIME_FOR_MAP_ELEMENT = 5;    // How long will the object live after it leaves the spawner area
    public const float ALIVE_TIME_FOR_CHARACTER_EMLEMNT = 2;  // How long will the object live after it leaves the spawner area
}
