namespace GARTARO.C1.ViewModels.Viewer
{
    #region Using Directives

    using System.ComponentModel;

    #endregion

    /// <summary>
    /// Wraps a readout provider for binding and forwards its changes as Readouts and
    /// CursorRawCoordinatesText.
    /// </summary>
    public class ReadoutsViewModel : ViewModelBase
    {
        #region Public Properties

        public IReadoutProvider ReadoutProvider
        {
            get
            {
                return m_readoutProvider;
            }

            set
            {
                if (value == m_readoutProvider)
                {
                    return;
                }

                // The weak handler moves from the old provider to the new one, so a provider does
                // not keep this view model alive.
                if (m_readoutProvider != null)
                {
                    PropertyChangedEventManager.RemoveHandler(
                        m_readoutProvider,
                        OnReadoutProviderChanged,
                        string.Empty);
                }

                m_readoutProvider = value;

                if (m_readoutProvider != null)
                {
                    PropertyChangedEventManager.AddHandler(
                        m_readoutProvider,
                        OnReadoutProviderChanged,
                        string.Empty);
                }

                // Update the binding for the ReadoutsViewModel
                OnPropertyChanged(nameof(ReadoutProvider));

                // Update the binding for any subscribers that might use the ReadoutProvider
                // i.e. V1, V2, V3, V4
                OnPropertyChanged(nameof(Readouts));

                // This lets us display the raw coordinates of the cursor in the viewer
                OnPropertyChanged(nameof(CursorRawCoordinatesText));
            }
        }

        /// <summary>
        /// Null when no provider is set.
        /// </summary>
        public ReadoutValues Readouts => ReadoutProvider?.ColorReadout;

        // This lets us display the raw coordinates of the cursor in the viewer.
        public string CursorRawCoordinatesText => ReadoutProvider?.CursorRawCoordinatesText;

        #endregion

        #region Private Functions

        /// <summary>
        /// Readouts is raised after every provider change, including unhandled property names and
        /// null event args. A CursorRawCoordinatesText change therefore raises both properties.
        /// </summary>
        private void OnReadoutProviderChanged(object o,  PropertyChangedEventArgs e)
        {
            switch (e?.PropertyName)
            {
                case nameof(ReadoutProvider.ColorReadout):
                    OnPropertyChanged(nameof(Readouts));
                    break;
                case nameof(ReadoutProvider.CursorRawCoordinatesText):
                    OnPropertyChanged(nameof(CursorRawCoordinatesText));
                    break;
            }
            // Update the binding for any subscribers
            // i.e. V1, V2, V3, V4
            OnPropertyChanged(nameof(Readouts));
        }

        #endregion

        #region Private Properties

        private IReadoutProvider m_readoutProvider;

        #endregion
    }
}
