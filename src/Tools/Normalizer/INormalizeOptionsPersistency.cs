/*
 * Stores normalize options: whether a pick must include white balance or exposure, plus the color
 * selector's last profile path and its show-all-profiles flag.
 */
using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Tools.Normalizer
{
    public interface INormalizeOptionsPersistency : INotifyPropertyChanged
    {
        bool NormalizePickMustIncludeWhiteBalance { get; set; }

        bool NormalizePickMustIncludeExposure { get; set; }

        string? LastSelectedColorProfilePathForColorSelector { get; set; }
        bool ShowAllProfilesForColorSelector { get; set; }
    }
}
