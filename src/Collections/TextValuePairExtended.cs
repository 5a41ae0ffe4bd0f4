/*
 * Holds a fixed value and display text together with an enable flag, the only member that can
 * change after construction; setting the flag raises a property change notification for bound
 * views.
 */
namespace GARTARO.C1.ViewModels.Collections {
    public class TextValuePairExtended<T> : ViewModelBase {
        private bool m_isEnabled;

        /// <summary>
        /// The flag defaults to enabled when no third argument is given.
        /// </summary>
        public TextValuePairExtended(T argValue, string argText, bool argIsEnabled = true) {
            Value = argValue;
            Text = argText;
            m_isEnabled = argIsEnabled;
        }

        public T Value { get; }

        public string Text { get; }

        public bool IsEnabled {
            get { return m_isEnabled; }
            set {
                m_isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public override string ToString() {
            return Text;
        }
    }
}
