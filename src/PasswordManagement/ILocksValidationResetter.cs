using System.Windows;

namespace GARTARO.C1.ViewModels.PasswordManagement
{
    /// <summary>
    /// A view model whose view clears its validation state through one routed handler.
    /// </summary>
    public interface ILocksValidationResetter
    {
        /// <summary>
        /// The handler the view calls to reset the validation flags.
        /// </summary>
        RoutedEventHandler ValidationReset { get; }
    }
}
