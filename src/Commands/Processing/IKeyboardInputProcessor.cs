using System.Windows.Input;

namespace GARTARO.C1.ViewModels.Commands.Processing;

/// <summary>
/// Class to handle raw input events and run appropriate commands
/// </summary>
public interface IKeyboardInputProcessor
{
    /// <summary>
    /// Invoked when key is pressed down
    /// </summary>
    /// <param name="argKeyEventArgs"></param>
    void OnKeyDown(KeyEventArgs argKeyEventArgs);
}
