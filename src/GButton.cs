using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A button whose click counts only while it is interactable.
/// </summary>
public class GButton : MonoBehaviour, IPointerClickHandler
{
    #region Variables
    public UnityEvent onClick = new UnityEvent();
    public bool interactable = true;
    #endregion

    #region Events
    public void OnPointerClick(PointerEventData eventData)
    {
        if (interactable)
        {
            onClick.Invoke();
        }
    }
    #endregion
}
