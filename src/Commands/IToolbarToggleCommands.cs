/*
 * Groups the commands that customize the toolbar and toggle it.
 */
namespace GARTARO.C1.ViewModels.Commands;
public interface IToolbarToggleCommands
{
    Command CustomizeToolbar { get; }
    Command ToolbarToggle { get; }
}
