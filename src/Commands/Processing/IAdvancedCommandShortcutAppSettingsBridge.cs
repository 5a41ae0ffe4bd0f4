/*
 * Exposes two app settings to advanced command shortcuts, with change notification through
 * INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Commands.Processing;
public interface IAdvancedCommandShortcutAppSettingsBridge : INotifyPropertyChanged
{
    bool EditMultiple { get; set; }
    bool StylesReplaceStackWhenStyleClickedDictionary { get; set; }
}
