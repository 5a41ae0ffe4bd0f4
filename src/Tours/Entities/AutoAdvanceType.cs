/*
 * Kinds of automatic tour advance, from none to tab, tool, camera and window events.
 */
namespace GARTARO.C1.ViewModels.Tours.Entities;

public enum AutoAdvanceType
{
    None,
    TabSelection,
    ToolUncollapse,
    CameraConnection,
    WindowOpened,
    WindowClosed,
}
