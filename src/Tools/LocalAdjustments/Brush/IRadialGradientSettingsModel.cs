/*
 * Single radial gradient toggle for drawing the mask inside, with change notification.
 */
using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Brush
{
    public interface IRadialGradientSettingsModel : INotifyPropertyChanged
    {
        bool DrawMaskInside { get; set; }
    }
}
