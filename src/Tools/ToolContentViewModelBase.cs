using GARTARO.C1.Framework.Behaviours;
using GARTARO.C1.ViewModels.Tools.InspectorTool;

namespace GARTARO.C1.ViewModels.Tools
{
    /// <summary>
    /// Base of the content of an inspector tool. The tool frame puts it to sleep while the tool is
    /// hidden or collapsed; subclasses react in <see cref="OnSleepingChanged"/>.
    /// </summary>
    public abstract class ToolContentViewModelBase : LockableViewModel, IInspectorToolContentViewModel, ISleepable
    {
        private bool m_isSleeping;

        public bool IsSleeping => m_isSleeping;

        public void SetSleeping(bool argIsSleeping, SleepingDelegatedProperties argDelegatedProperties)
        {
            if (NotifyIfValueChanged(argIsSleeping, ref m_isSleeping, nameof(IsSleeping)))
            {
                OnSleepingChanged(argIsSleeping);
            }
        }

        /// <summary>
        /// Called after the sleeping state changed.
        /// </summary>
        protected virtual void OnSleepingChanged(bool argIsSleeping)
        {
        }
    }
}
