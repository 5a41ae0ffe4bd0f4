/*
 * Groups the browser label commands for edit, status and hidden modes, plus one that shows or
 * hides labels.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface IBrowserLabelsCommands : ICommands
{
    Command BrowserLabelsEdit { get; }
    Command BrowserLabelsStatus { get; }
    Command BrowserLabelsHidden { get; }
    Command ShowHideBrowserLabels { get; }
}
