/// <summary>
/// Told when the index at the centre of a GCarouselView changes.
/// </summary>
public interface IGCarauselDelegate
{
    void OnCenterIndexChange(GCarouselView carousel, int index);
}
