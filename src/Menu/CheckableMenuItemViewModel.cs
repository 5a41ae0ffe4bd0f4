using System;
using System.Windows.Input;
using GARTARO.C1.ViewModels.MVVM.Commands;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A menu entry with a check mark that runs an action when chosen.
    /// </summary>
    public class CheckableMenuItemViewModel : IMenuItemViewModel
    {
        public CheckableMenuItemViewModel(string argHeader, bool argIsChecked, Action argAction, bool argIsEnabled = true)
        {
            Header = argHeader;
            IsChecked = argIsChecked;
            IsEnabled = argIsEnabled;
            Command = new SimpleCommand(o => argAction(), argIsEnabled);
        }

        /// <summary>
        /// The text of the entry.
        /// </summary>
        public string Header { get; }

        /// <summary>
        /// Is the entry checked.
        /// </summary>
        public bool IsChecked { get; }

        /// <summary>
        /// Can the entry be chosen.
        /// </summary>
        public bool IsEnabled { get; }

        /// <summary>
        /// Runs the entry's action.
        /// </summary>
        public ICommand Command { get; }
    }
}
