/*
 * Bridges the crop app settings: the chosen aspect ratio name, whether crop applies per variant or
 * globally, and a flag for copied ratio presets, all with change notification.
 */
using System.ComponentModel;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;

namespace GARTARO.C1.ViewModels.Components.Crop;

public enum CropBehaviour
{
    Variant=0,
    Global
}

public interface ICropAppSettingsBridge : INotifyPropertyChanged, IReadOnlyFileTypesProvider, IEditAllSelectedAppSettingsBridge
{
    string CropAspectRatioName { get; set; }
    CropBehaviour CropBehaviour { get; set; }
    bool CropRatioPresetsCopiedToPresets60 { get; set; }
}
