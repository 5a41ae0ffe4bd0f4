/*
 * Groups the window commands for always-on-top and fullscreen mode.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface IWindowCommands
{
    Command AlwaysOnTop { get; }
    Command FullscreenMode { get; }
}
