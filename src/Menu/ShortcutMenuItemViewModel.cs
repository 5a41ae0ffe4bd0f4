using GARTARO.C1.ViewModels.Commands;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A menu item that runs an application command and shows its shortcut.
    /// </summary>
    public class ShortcutMenuItemViewModel : ViewModelBase, IMenuItemViewModel
    {
        public ShortcutMenuItemViewModel(Command argCommand)
        {
            Command = argCommand;
        }

        public Command Command { get; }
    }
}
