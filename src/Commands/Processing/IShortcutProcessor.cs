using System.Windows.Forms;

namespace GARTARO.C1.ViewModels.Commands.Processing;

/// <summary>
/// A true result means a command was found and run for the keys.
/// </summary>
public interface IShortcutProcessor
{
    /// <summary>
    /// Receives shortcut keys sequence (akka key combinations) from <see cref="IKeyboardInputProcessor"/> and parses them to determine what Command should run
    /// </summary>
    /// <param name="argShortcutKeys"></param>
    /// <returns></returns>
    bool Process(Keys argShortcutKeys);
}
