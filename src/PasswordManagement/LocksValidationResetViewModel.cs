/*
 * Abstract dialog base that keeps a set of reset callbacks for subclasses to fill and exposes them
 * as one routed event handler, which ignores its sender and arguments and runs each callback.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GARTARO.C1.ViewModels.MVVM;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.PasswordManagement
{
    public abstract class LocksValidationResetViewModel : LocksPasswordDialogViewModelBase, ILocksValidationResetter
    {
        public LocksValidationResetViewModel([NotNull] IEnumerable<ButtonDescriptor> argButtons, [NotNull] Action argCloseDialogBox, [NotNull] ILocksPasswordManager argPasswordManager) : base(argButtons, argCloseDialogBox, argPasswordManager)
        {
        }

        /// <summary>
        /// A HashSet, so adding an equal delegate twice stores it once and it runs only once per
        /// reset.
        /// </summary>
        [ItemNotNull]
        protected ISet<Action> m_validationResetters = new HashSet<Action>();

        /// <inheritdoc />
        public RoutedEventHandler ValidationReset => (s, e) => ResetValidationFlags();

        /// <summary>
        /// Resets the validation flags.
        /// </summary>
        protected void ResetValidationFlags()
        {
            foreach (var validationResetter in m_validationResetters)
            {
                validationResetter?.Invoke();
            }
        }
    }
}
