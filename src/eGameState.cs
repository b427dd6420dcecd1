/// <summary>
/// NONE comes first, so a new GameManager starts with taps ignored.
/// </summary>
public enum eGameState
{
    NONE,
    NORMAL,
    GAMEOVER,
    TOUCHTOPLAY
}
