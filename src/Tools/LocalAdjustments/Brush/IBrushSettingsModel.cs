/*
 * Adds brush toggles to the slider settings: airbrush, auto mask, link, per layer, pen pressure
 * and arrows, plus read-only visibility flags for the auto mask and arrows options.
 */
namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Brush
{
    public interface IBrushSettingsModel : IBrushSliderSettingsModel
    {
        bool AirBrush { get; set; }
        bool AutoMask { get; set; }
        bool AutoMaskOptionVisible { get; }
        bool Link { get; set; }
        bool PerLayer { get; set; }
        bool PenPressure { get; set; }
        bool DisplayArrows { get; set; }
        bool DisplayArrowsOptionVisible { get; }
    }
}
