/*
 * Groups the browser commands that collapse or expand one item or all items.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface IBrowserToggleExpandCommands : ICommands
{
    Command Collapse { get; }
    Command Expand { get; }

    Command CollapseAll { get; }
    Command ExpandAll { get; }
}
