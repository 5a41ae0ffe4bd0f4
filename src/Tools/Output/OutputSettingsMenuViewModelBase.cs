using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    /// <summary>
    /// An output menu over one part of a recipe's settings: it follows the settings' changes, and
    /// without a recipe it shows the default settings.
    /// </summary>
    public abstract class OutputSettingsMenuViewModelBase<TSettings> : ViewModelBase
        where TSettings : class, INotifyPropertyChanged
    {
        private readonly TSettings m_fallbackSettings;
        private TSettings m_settings;

        protected OutputSettingsMenuViewModelBase(TSettings argFallbackSettings)
        {
            m_fallbackSettings = argFallbackSettings;
            m_settings = argFallbackSettings;
        }

        /// <summary>
        /// The recipe's settings; null gives default settings.
        /// </summary>
        public TSettings Settings
        {
            get => m_settings;
            set
            {
                m_settings.PropertyChanged -= Settings_PropertyChanged;
                m_settings = value ?? m_fallbackSettings;
                m_settings.PropertyChanged += Settings_PropertyChanged;
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Called when a property of <see cref="Settings"/> changed.
        /// </summary>
        protected abstract void OnSettingsPropertyChanged(string? argPropertyName);

        private void Settings_PropertyChanged(object? argSender, PropertyChangedEventArgs argE)
        {
            OnSettingsPropertyChanged(argE.PropertyName);
        }
    }
}
