/// <summary>
/// A BGM player that GAudioManager drives: Play starts it, Update runs every frame while music
/// plays.
/// </summary>
public interface IGBGMPlayer
{
    GBGMAudioSource source { set; }

    void Play();

    void Update();
}
