using UnityEngine;

/// <summary>
/// A cell of a GCarouselView; its data source fills and places it.
/// </summary>
public class GCarouselViewCell : MonoBehaviour
{
}
