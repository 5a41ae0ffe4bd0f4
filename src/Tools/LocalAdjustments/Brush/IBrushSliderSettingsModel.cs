/*
 * Float brush sliders, including tolerance and edge refinement, plus a read-only IsMagicBrush
 * flag; changes raise property notifications.
 */
using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Brush
{
    public interface IBrushSliderSettingsModel : INotifyPropertyChanged
    {
        float Flow { get; set; }
        float Hardness { get; set; }
        float Opacity { get; set; }
        float Size { get; set; }
        bool IsMagicBrush { get; }
        float Tolerance { get; set; }
        float RefineEdge { get; set; }
    }
}
