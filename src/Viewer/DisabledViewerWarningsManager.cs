/*
 * A warnings manager that reports no warnings: ActiveWarningsText is always an empty string and
 * this class never raises PropertyChanged.
 */
namespace GARTARO.C1.ViewModels.Viewer
{
    #region Using Directives

    using System.ComponentModel;

    #endregion

    public class DisabledViewerWarningsManager : IViewerWarningsManager
    {
        #region Public Events

        // ReSharper disable once EventNeverSubscribedTo.Global - Exist for interface
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Properties

        public string ActiveWarningsText => string.Empty;

        #endregion
    }
}
