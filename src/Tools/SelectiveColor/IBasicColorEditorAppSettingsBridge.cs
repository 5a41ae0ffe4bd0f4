/*
 * Settings that map cursor movements to hue, saturation and lightness adjustments for the basic
 * color cursor tool, plus a float sensitivity.
 */
using GARTARO.C1.ViewModels.CursorTools;

namespace GARTARO.C1.ViewModels.Tools.SelectiveColor
{
    public interface IBasicColorEditorAppSettingsBridge
    {
        CursorMovement BasicColorCursorHueAdjustMapping { get; set; }
        CursorMovement BasicColorCursorSaturationAdjustMapping { get; set; }
        CursorMovement BasicColorCursorLightnessAdjustMapping { get; set; }
        float BasicColorCursorSensitivity { get; set; }
    }
}
