namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A preset shown in a menu but not applicable; the tooltip tells why.
    /// </summary>
    public class DisabledPresetMenuItemViewModel : NamedMenuItemViewModel
    {
        public DisabledPresetMenuItemViewModel(string argDisplayName, string argToolTip)
            : base(argDisplayName, false)
        {
            ToolTip = argToolTip;
        }

        public string ToolTip { get; }
    }
}
