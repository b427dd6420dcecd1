/*
 * Deactivates the whole GameObject this component is attached to whenever Hide is called.
 */
using UnityEngine;

public class HideableObject : MonoBehaviour
{
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
