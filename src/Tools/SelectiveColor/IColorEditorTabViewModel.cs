/*
 * Color editor tab state: enabled and selectable flags, plus the shown color correction and
 * relevant cursor tool, both nullable, with sleep support.
 */
using System.ComponentModel;
using GARTARO.C1.ViewModels.CursorTools;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.SelectiveColor;

public interface IColorEditorTabViewModel : INotifyPropertyChanged, Framework.Behaviours.ISleepable
{
    bool TabEnabled { get; }
    bool TabSelectable { get; }

    ColorCorrection? ShownColorCorrection { get; }
    CursorTool? RelevantCursorTool { get; }
}
