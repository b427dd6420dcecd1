using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one state at a time, with popups over it, and sends the back key and the frame's tick to
/// the state on top.
/// </summary>
/// <remarks>
/// States are the GState children, found by their object's name. The first one is entered on
/// start.
/// </remarks>
public class GStateManager : MonoBehaviour
{
    #region Exposed Variables
    [SerializeField] GameObject[] m_Overlays;
    #endregion

    #region Variables
    readonly Dictionary<string, GState> m_States = new Dictionary<string, GState>();
    readonly List<GState> m_Popups = new List<GState>();
    GState m_FirstState;
    GState m_Current;
    #endregion

    #region Constructors
    protected void Awake()
    {
        foreach (var state in GetComponentsInChildren<GState>(true))
        {
            state.Init(this);
            state.gameObject.SetActive(false);
            m_States[state.name] = state;
            if (m_FirstState == null)
            {
                m_FirstState = state;
            }
        }
    }

    protected void Start()
    {
        Load(m_FirstState.name);
    }

    protected void Update()
    {
        var top = Top();
        if (top == null)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            top.OnKeyBack();
        }
        // The back key may have changed the state on top.
        top = Top();
        if (top != null)
        {
            top.Tick();
        }
    }
    #endregion

    #region Public Methods
    public void Load(string stateName)
    {
        Switch(stateName);
    }

    public void ConcurrentLoad(string stateName)
    {
        Switch(stateName);
    }

    public void TransitionLoad(string stateName)
    {
        Switch(stateName);
    }

    /// <summary>
    /// Opens a state over the current one.
    /// </summary>
    public void Popup(string stateName)
    {
        var popup = m_States[stateName];
        m_Popups.Add(popup);
        popup.Enter(stateName);
        popup.OnShow();
    }

    /// <summary>
    /// Closes the popup on top.
    /// </summary>
    public void ClosePopup()
    {
        if (m_Popups.Count == 0)
        {
            return;
        }
        var popup = m_Popups[m_Popups.Count - 1];
        m_Popups.RemoveAt(m_Popups.Count - 1);
        popup.Exit(popup.name);
    }

    public void ShowOverlay(string overlayName, bool animated = true)
    {
        SetOverlay(overlayName, true);
    }

    public void HideOverlay(string overlayName, bool animated = true)
    {
        SetOverlay(overlayName, false);
    }
    #endregion

    #region Methods
    GState Top()
    {
        return m_Popups.Count > 0 ? m_Popups[m_Popups.Count - 1] : m_Current;
    }

    /// <summary>
    /// Closes the popups, exits the current state and enters the named one.
    /// </summary>
    void Switch(string stateName)
    {
        while (m_Popups.Count > 0)
        {
            ClosePopup();
        }
        if (m_Current != null)
        {
            m_Current.Exit(m_Current.name);
        }
        m_Current = m_States[stateName];
        m_Current.Enter(stateName);
        m_Current.OnShow();
    }

    void SetOverlay(string overlayName, bool show)
    {
        foreach (var overlay in m_Overlays)
        {
            if (overlay.name == overlayName)
            {
                overlay.SetActive(show);
            }
        }
    }
    #endregion
}
