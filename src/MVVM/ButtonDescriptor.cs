using System;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.MVVM
{
    /// <summary>
    /// Default button descriptor
    /// </summary>
    public class ButtonDescriptor
    {
        /// <summary>
        /// Flags that describe the <see cref="ButtonDescriptor.Functions"/>.
        /// </summary>
        [Flags]
        public enum ButtonFunctions
        {
            /// <summary>
            /// No special behaviors.
            /// </summary>
            None = 0,
            /// <summary>
            /// This is a cancel button.
            /// <para/><br/>
            /// Window will close as if the user clicked on the (X) in the top-right.
            /// </summary>
            CancelButton = 0x01,
            /// <summary>
            /// This is an accept button.
            /// <para/><br/>
            /// Window will be closed and return a result when clicking the button.
            /// </summary>
            AcceptButton = 0x02,
            /// <summary>
            /// This is the default "enter" button in the respective page.
            /// <para/><br/>
            /// User can press enter to close window and have the respective result returned.
            /// The button needs to be an <see cref="AcceptButton"/> for this to work.
            /// </summary>
            DefaultButton = 0x04,
            /// <summary>
            /// Short for <see cref="DefaultButton"/> |  <see cref="AcceptButton"/>
            /// </summary>
            DefaultToAcceptButton = DefaultButton | AcceptButton
        }

        /// <summary>
        /// Instantiates the descriptor for a button in a "standalone" dialog, as opposed to the button being integrated in
        /// a <see cref="Wizard"/> or a LockedDialog;
        /// </summary>
        /// <param name="argDisplayName">Display name of the button.</param>
        /// <param name="argResult">Result of the process if this button is pressed for accepting.</param>
        /// <param name="argSpecialFunctions">Flags that define special features of the button.
        /// Defaults to no special function which will not close the dialog, but require the user to do so.
        /// </param>
        /// <param name="argPriority">Priority value for alphanumeric ordering. The higher the priority, 
        /// the closer the button will appear to be the opposite side as the button with the respective next lowest priority. 
        /// Defaults to <c>0</c>.
        /// </param>
        public ButtonDescriptor(string                          argDisplayName,  object?                     argResult,
                                ButtonFunctions                 argSpecialFunctions = ButtonFunctions.None, int argPriority = 0)
        {
            // A null display name becomes an empty string, so DisplayName is never null.
            DisplayName = argDisplayName ?? string.Empty;
            // Result is stored for any button but only matters when the button has the
            // AcceptButton flag.
            Result      = argResult;
            // Flags are stored as given and are not checked; DefaultButton without AcceptButton is
            // accepted.
            Functions   = argSpecialFunctions;
            // Any int is accepted, including negative values and duplicates between buttons.
            Priority    = argPriority;
            // The automation id depends only on the flags, so two buttons with the same flags in
            // one dialog get the same id.
            AutomationId = GenerateAutomationId(argSpecialFunctions);
        }

        /// <summary>
        /// Only exact single values get their own name. Combined flags such as
        /// DefaultToAcceptButton (0x06) or CancelButton | DefaultButton (0x05), and DefaultButton
        /// alone (0x04), all produce "DefaultButton".
        /// </summary>
        private string GenerateAutomationId(ButtonDescriptor.ButtonFunctions argButtonFunctions)
        {
            switch (argButtonFunctions)
            {
                case ButtonFunctions.None:
                    return  nameof(ButtonFunctions.None);
                case ButtonFunctions.CancelButton:
                    return  nameof(ButtonFunctions.CancelButton);
                case ButtonFunctions.AcceptButton:
                    return nameof(ButtonFunctions.AcceptButton);
                // Any value not matched above, including undefined ones, lands here.
                default:
                    return "DefaultButton";
            }

        }

        /// <summary>
        /// Gets the automation id for the button.
        /// </summary>
        public string AutomationId { get; }

        /// <summary>
        /// Gets the display name to be shown on the button.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the special button features of this button (if any).
        /// <para/><br/>
        /// Flags can be combined if necessary.
        /// </summary>
        public ButtonFunctions Functions { get; }

        /// <summary>
        /// Gets a value indicating whether the button is a default button.
        /// <para/><br/>
        /// See <see cref="ButtonFunctions"/> for more detail.
        /// </summary>
        public bool IsDefaultButton => (Functions & ButtonFunctions.DefaultButton) == ButtonFunctions.DefaultButton;

        /// <summary>
        /// Gets a value indicating whether the button is an accept button. (So the window closes having the result).
        /// <para/><br/>
        /// See <see cref="ButtonFunctions"/> for more detail.
        /// </summary>
        public bool IsAcceptButton => (Functions & ButtonFunctions.AcceptButton) == ButtonFunctions.AcceptButton;

        /// <summary>
        /// Gets a value indicating whether the button is a cancel button. (So the window closes as if you clicked on the (X))
        /// <para/><br/>
        /// See <see cref="ButtonFunctions"/> for more detail.
        /// </summary>
        public bool IsCancelButton => (Functions & ButtonFunctions.CancelButton) == ButtonFunctions.CancelButton;

        /// <summary>
        /// Gets the prio for alphanumeric ordering.
        /// The higher the prio, the closer the button will appear to be the opposite side from the button
        /// with the respective next lower prio.
        /// </summary>
        public int Priority { get; }

        /// <summary>
        /// Gets the result of the dialog. Irrelevant if <see cref="IsAcceptButton"/> is <c>false</c>
        /// </summary>
        public object? Result { get; }
    }
}
