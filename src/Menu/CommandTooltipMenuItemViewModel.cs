using System;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A clickable menu entry with a tooltip, e.g. to tell why it is disabled.
    /// </summary>
    public class CommandTooltipMenuItemViewModel : CommandMenuItemViewModel
    {
        private string? m_toolTip;

        public CommandTooltipMenuItemViewModel(string argDisplayName, Action argAction)
            : base(argDisplayName, argAction)
        {
        }

        public string? ToolTip
        {
            get => m_toolTip;
            set => NotifyIfValueChanged(value, ref m_toolTip);
        }
    }
}
