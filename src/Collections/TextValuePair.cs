namespace GARTARO.C1.ViewModels.Collections {
    /// <summary>
    /// Represents a generic value with a text string assigned.
    /// </summary>
    public class TextValuePair<T> : ViewModelBase {
        private string m_text;

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <param name="argValue">The raw value.</param>
        /// <param name="argText">The text string.</param>
        public TextValuePair(T argValue, string argText) {
            // Value is fixed for the lifetime of the pair; only Text can change and notify.
            Value = argValue;
            m_text = argText;
        }

        /// <summary>
        /// Gets the raw value.
        /// </summary>
        public T Value { get; }

        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        public string Text {
            get { return m_text; }
            set {
                this.NotifyIfValueChanged(value, ref m_text, nameof(Text));
            }
        }

        /// <summary>
        /// Returns the text string.
        /// </summary>
        public override string ToString() {
            // Controls that show the item without a template display this text. It is null if the
            // pair was built with null text.
            return Text;
        }
    }
}
