/// <summary>
/// Plays the "CountDown" animation on entry, and OnCountDownComplete, when invoked, loads the
/// "Game" state.
/// </summary>
public class Resume : GState
{
    public void OnCountDownComplete()
    {
        m_Manager.Load("Game");
    }

    public override void Enter(string stateName, bool animated = true)
    {
        base.Enter(stateName, animated);

        m_Animator.Play("CountDown");
    }
}
