using UnityEngine;

/// <summary>
/// A screen of the game: a named child object of the GStateManager that shows it.
/// </summary>
public class GState : MonoBehaviour
{
    #region Variables
    protected GStateManager m_Manager;
    protected Animator m_Animator;
    #endregion

    #region Methods
    /// <summary>
    /// Called by the manager that holds the state, before it is first entered.
    /// </summary>
    public void Init(GStateManager manager)
    {
        m_Manager = manager;
        m_Animator = GetComponent<Animator>();
    }

    public virtual void Enter(string stateName, bool animated = true)
    {
        gameObject.SetActive(true);
    }

    public virtual void Exit(string stateName, bool animated = true)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called every frame while the state is on top.
    /// </summary>
    public virtual void Tick()
    {
    }

    /// <summary>
    /// Called once the state is shown, after Enter.
    /// </summary>
    public virtual void OnShow()
    {
    }

    /// <summary>
    /// Called when the back key is pressed while the state is on top.
    /// </summary>
    public virtual void OnKeyBack()
    {
    }
    #endregion
}
