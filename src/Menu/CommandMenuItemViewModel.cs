using System;
using System.Windows.Input;
using GARTARO.C1.ViewModels.MVVM.Commands;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A menu entry that runs an action when clicked.
    /// </summary>
    public class CommandMenuItemViewModel : NamedMenuItemViewModel
    {
        public CommandMenuItemViewModel(string argDisplayName, Action argAction, bool argIsEnabled = true)
            : base(argDisplayName, argIsEnabled)
        {
            Command = new SimpleCommand(_ => argAction());
        }

        public ICommand Command { get; }
    }
}
