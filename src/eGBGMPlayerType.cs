/// <summary>
/// How a GBGMPlayerData entry plays its clips.
/// </summary>
public enum eGBGMPlayerType
{
    Chain,
    Random
}
