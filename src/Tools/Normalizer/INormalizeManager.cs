/*
 * Exposes the active normalize pick, annotated as never null, and the selected preset, which may
 * be null, with change notification.
 */
using System.ComponentModel;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.Normalizer
{
    public interface INormalizeManager : INotifyPropertyChanged
    {
        [NotNull]
        INormalizePickInformation ActivePick { get; }

        [CanBeNull]
        NormalizePreset? SelectedPreset { get; }
    }
}
