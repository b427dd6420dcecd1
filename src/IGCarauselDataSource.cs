/// <summary>
/// Gives a GCarouselView its number of cells and fills, places and clears them.
/// </summary>
public interface IGCarauselDataSource
{
    int NumberOfCell(GCarouselView carousel);

    void ClearCell(GCarouselView carousel, GCarouselViewCell cell);

    /// <summary>
    /// pos runs from 0 to 1 across the visible cells; 0.5 is the centre.
    /// </summary>
    void UpdateCellPosition(GCarouselView carousel, GCarouselViewCell cell, float pos);

    void UpdateCellContent(GCarouselView carousel, GCarouselViewCell cell, int index);
}
