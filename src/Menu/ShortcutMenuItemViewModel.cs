using GARTARO.C1.ViewModels.Commands;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A menu entry for an application command; the view shows the command's text and shortcut
    /// and runs the command.
    /// </summary>
    public class ShortcutMenuItemViewModel : IMenuItemViewModel
    {
        public ShortcutMenuItemViewModel(Command argCommand)
        {
            Command = argCommand;
        }

        public Command Command { get; }
    }
}
