using System.Windows.Input;
using GARTARO.C1.Framework.UserAnalytics;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.MVVM.Commands
{
    /// <summary>
    /// A command that wraps an existing command an injects UserAnalytics features sending and registration.
    /// </summary>
    /// <seealso cref="System.Windows.Input.ICommand" />
    public class UserAnalyticsCommand : ICommand
    {
        protected readonly ICommand m_wrappedCommand;

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event System.EventHandler? CanExecuteChanged
        {
            // Handlers are attached directly to the wrapped command, so the wrapped command alone
            // decides when they run.
            add => m_wrappedCommand.CanExecuteChanged += value;
            remove => m_wrappedCommand.CanExecuteChanged -= value;
        }

        /// <summary>
        /// Gets or sets the user analytics feature key.
        /// </summary>
        /// <value>
        /// User analytics feature key, like "NavigationMode".
        /// </value>
        public string UserAnalyticsFeatureKey { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the user analytics identifier.
        /// </summary>
        /// <value>
        /// User analytics identifier, like "CatalogMode".
        /// </value>
        public string UserAnalyticsId { get; set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserAnalyticsCommand"/> class.
        /// </summary>
        /// <param name="argWrappedCommand">The wrapped command.</param>
        public UserAnalyticsCommand(ICommand argWrappedCommand)
        {
            m_wrappedCommand = argWrappedCommand;
        }        

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="argParameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        public bool CanExecute(object? argParameter)
        {
            // Without a wrapped command, the command can never execute.
            return m_wrappedCommand?.CanExecute(argParameter) ?? false;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="argParameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object? argParameter)
        {
            if (m_wrappedCommand == null) return;
            // Tracking happens after execution, so a throwing command is not tracked.
            m_wrappedCommand.Execute(argParameter);

            // Only the id gates tracking; an empty feature key is still sent when an id is set.
            if (!string.IsNullOrEmpty(UserAnalyticsId))
            {
                UserAnalyticsMonitor.TrackFeature(UserAnalyticsFeatureKey, UserAnalyticsId);
            }
        }
    }
}
