namespace GARTARO.C1.ViewModels.Tools
{
    /// <summary>
    /// A tool view model that can be locked against changes.
    /// </summary>
    public abstract class LockableViewModel : ViewModelBase
    {
        private bool m_isLocked;

        public bool IsLocked
        {
            get => m_isLocked;
            set => NotifyIfValueChanged(value, ref m_isLocked);
        }
    }
}
