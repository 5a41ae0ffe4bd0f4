using System.Windows.Forms;

namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// A named command of the application with its keyboard shortcut. (Only what the style menus
    /// use; the full class comes with the Commands folder.)
    /// </summary>
    public class Command : ViewModelBase
    {
        public Command(CommandGroup argGroup, string argText, string argName)
        {
            Group = argGroup;
            Text = argText;
            Name = argName;
        }

        public CommandGroup Group { get; }

        public string Text { get; }

        public string Name { get; }

        public Keys PrimaryShortcutKeys { get; set; }
    }
}
