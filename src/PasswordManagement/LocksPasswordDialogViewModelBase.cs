using System;
using System.Collections.Generic;
using GARTARO.C1.ViewModels.MVVM;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.PasswordManagement
{
    /// <summary>
    /// Base of the dialogs that ask for the password of the locks.
    /// </summary>
    public abstract class LocksPasswordDialogViewModelBase : ViewModelBase
    {
        [NotNull] private readonly Action m_closeDialogBox;

        protected LocksPasswordDialogViewModelBase([NotNull] IEnumerable<ButtonDescriptor> argButtons, [NotNull] Action argCloseDialogBox,
            [NotNull] ILocksPasswordManager argPasswordManager)
        {
            Buttons = argButtons;
            m_closeDialogBox = argCloseDialogBox;
            PasswordManager = argPasswordManager;
        }

        /// <summary>
        /// The buttons of the dialog.
        /// </summary>
        [NotNull]
        public IEnumerable<ButtonDescriptor> Buttons { get; }

        /// <summary>
        /// The manager of the locks' passwords.
        /// </summary>
        [NotNull]
        protected ILocksPasswordManager PasswordManager { get; }

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        protected void CloseDialogBox()
        {
            m_closeDialogBox();
        }
    }
}
