/*
 * Smart adjustments settings: whether exposure and white balance are included, and an optional
 * reference description stored as raw bytes.
 */
using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Tools.SmartAdjustments
{
    public interface ISmartAdjustmentsAppSettingsBridge: INotifyPropertyChanged
    {
        bool IncludeExposureInSmartAdjustments { get; set; }
        bool IncludeWhiteBalanceInSmartAdjustments { get; set; }
        byte[]? SmartAdjustmentsReferenceDescription { get; set; }
    }
}
