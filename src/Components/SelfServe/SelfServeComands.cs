using System;
using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Components.SelfServe
{
    /// <summary>
    /// Interface used to present the Self Serve Flow.
    /// </summary>
    public interface ISelfServePresenter
    {
        /// <summary>
        /// True while the flow is shown, so it is not opened twice.
        /// </summary>
        bool IsPresenting { get; }
        void OpenWebView();
    }

    /// <summary>
    /// Interface used to report to analytics.
    /// </summary>
    public interface ISelfServeAnalyticsReporter
    {
        void LogException(Exception argException, string argMessage);
    }

    /// <summary>
    /// Class used to perform queries to backend, analytics etc.
    /// </summary>
    public interface ISelfServeHub : INotifyPropertyChanged
    {
        /// <summary>
        /// Keeps the flow open when auto-advance would otherwise close it.
        /// </summary>
        void SuppressClosingOnAutoAdvance();
        void LaunchSelfServe();
        bool IsPresenting { get; }
        /// <summary>
        /// False when self serve cannot be launched.
        /// </summary>
        bool IsAvailable { get; }
    }
}
