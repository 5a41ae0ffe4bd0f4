namespace GARTARO.C1.ViewModels.Settings
{
    /// <summary>
    /// The ranges and steps of a thumbnail browser's zoom slider.
    /// </summary>
    public interface IThumbnailBrowserZoomSlider
    {
        int MinimumThumbnailSize { get; }
        int MaximumThumbnailSize { get; }
        int ZoomCommandIncreaseRatioButton { get; }
        float SliderMinimum { get; }
        float SliderMaximum { get; }
        float IncrementValue { get; }
        bool ShowSliderValueLabel { get; }
        string ZoomTextToolTip { get; }
    }
}
