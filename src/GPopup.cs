/// <summary>
/// A state opened over the current one; the back key closes it.
/// </summary>
public class GPopup : GState
{
    public override void OnKeyBack()
    {
        base.OnKeyBack();
        m_Manager.ClosePopup();
    }
}
