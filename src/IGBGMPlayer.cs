/// <summary>
/// A BGM player that GAudioManager drives: Play starts it, Update runs every frame unless the
/// music is paused or stopped.
/// </summary>
public interface IGBGMPlayer
{
    GBGMAudioSource source { set; }

    void Play();

    void Update();
}
