/*
 * Adds Contiguous and eraser-link toggles to the magic brush slider settings.
 */
namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Brush
{
    public interface IMagicBrushSettingsModel : IMagicBrushSliderSettingsModel
    {
        bool Contiguous { get; set; }
        bool LinkMagicEraserWithMagicBrush { get; set; }
    }
}
