/*
 * Setting color tweens the required Text from whatever colour it shows at that moment to the new
 * one over m_Duration seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens its Text's colour to the colour set.
/// </summary>
[RequireComponent(typeof(Text))]
public class TextColorTween : MonoBehaviour
{
    #region Exposed Variables
    [SerializeField] float m_Duration = 0.3f;
    #endregion

    #region Variables
    Color m_Color;
    #endregion

    #region Properties
    public Color color
    {
        // Returns the last colour set straight away, not the colour the Text shows partway through
        // the tween.
        get { return m_Color; }
        set
        {
            m_Color = value;
            var text = GetComponent<Text>();
            var from = text.color;
            DOTween.To((percent) =>
            {
                text.color = Color.LerpUnclamped(from, value, percent);
            }, 0, 1, m_Duration);
        }
    }
    #endregion
}
