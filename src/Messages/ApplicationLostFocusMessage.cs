namespace GARTARO.C1.ViewModels.Messages
{
    /// <summary>
    /// A Message that gets thrown when the application has lost focus
    /// </summary>
    public class ApplicationLostFocusMessage
    {
        /// <summary>
        /// Carries no data; the message type alone signals the loss of focus.
        /// </summary>
        public ApplicationLostFocusMessage()
        {
        }
    }
}
