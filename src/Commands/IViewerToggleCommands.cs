/*
 * Groups the viewer toggles for visibility, proof margin, labels, toolbar and show-all, plus a
 * command that shows the viewer.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface IViewerToggleCommands : ICommands
{
    Command ViewerToggle { get; }
    Command ViewerShow { get; }
    Command ViewerProofMarginToggle { get; }
    Command ViewerLabelsToggle { get; }
    Command ViewerToolbarToggle { get; }

    Command ViewerShowAllToggle { get; }

}
