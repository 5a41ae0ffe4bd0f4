namespace GARTARO.C1.ViewModels.Collections {
    /// <summary>
    /// A value with the text it is shown under; neither changes after construction.
    /// </summary>
    public class ImmutableTextValuePair<T> {
        public ImmutableTextValuePair(T argValue, string argText) {
            Value = argValue;
            Text = argText;
        }

        public T Value { get; }

        public string Text { get; }
    }
}
