/*
 * Groups the six viewer background commands, ordered from black through dark, medium and light
 * shades to white.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface IViewerBackgroundColorCommands : ICommands
{
    Command ViewerBlack { get; }
    Command ViewerVeryDark { get; }
    Command ViewerDark { get; }
    Command ViewerMedium { get; }
    Command ViewerLight { get; }
    Command ViewerWhite { get; }
}
