namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A menu entry showing a text; a disabled one serves as a headline.
    /// </summary>
    public class NamedMenuItemViewModel : ViewModelBase, IMenuItemViewModel
    {
        private string m_displayName;
        private bool m_isEnabled;

        public NamedMenuItemViewModel(string argDisplayName, bool argIsEnabled)
        {
            m_displayName = argDisplayName;
            m_isEnabled = argIsEnabled;
        }

        public string DisplayName
        {
            get => m_displayName;
            set => NotifyIfValueChanged(value, ref m_displayName);
        }

        public bool IsEnabled
        {
            get => m_isEnabled;
            set => NotifyIfValueChanged(value, ref m_isEnabled);
        }
    }
}
