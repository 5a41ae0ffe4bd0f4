using System;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A menu entry with a checkmark, e.g. one choice of several; clicking runs the action.
    /// </summary>
    public class CheckableMenuItemViewModel : CommandMenuItemViewModel
    {
        public CheckableMenuItemViewModel(string argDisplayName, bool argIsChecked, Action argAction, bool argIsEnabled = true)
            : base(argDisplayName, argAction, argIsEnabled)
        {
            IsChecked = argIsChecked;
        }

        public bool IsChecked { get; }
    }
}
