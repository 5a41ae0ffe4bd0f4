using System;

namespace GARTARO.C1.ViewModels.Tools
{
    /// <summary>
    /// A tool view model that can be locked against changes. Its <see cref="Id"/> names it on a
    /// message bus.
    /// </summary>
    public abstract class LockableViewModel : ViewModelBase
    {
        private bool m_isLocked;

        public Guid Id { get; } = Guid.NewGuid();

        public bool IsLocked
        {
            get => m_isLocked;
            set => NotifyIfValueChanged(value, ref m_isLocked);
        }
    }
}
