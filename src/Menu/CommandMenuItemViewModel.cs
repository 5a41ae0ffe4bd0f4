using System;
using System.Windows.Input;
using GARTARO.C1.ViewModels.MVVM.Commands;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A menu entry that runs an action when chosen.
    /// </summary>
    public class CommandMenuItemViewModel : IMenuItemViewModel
    {
        public CommandMenuItemViewModel(string argHeader, Action argAction)
        {
            Header = argHeader;
            Command = new SimpleCommand(o => argAction());
        }

        /// <summary>
        /// The text of the entry.
        /// </summary>
        public string Header { get; }

        /// <summary>
        /// Runs the entry's action.
        /// </summary>
        public ICommand Command { get; }
    }
}
