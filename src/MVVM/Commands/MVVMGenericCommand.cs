/*
 * Adapts an execute delegate and a can-execute predicate to ICommand, passing the command
 * parameter straight to both; listeners learn of a changed predicate result only when
 * RaiseCanExecuteChanged is called.
 */
using System;
using System.Windows.Input;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.MVVM.Commands
{
    public class MVVMGenericCommand : ICommand
    {
        private readonly Action<object> CommandExecute;
        private readonly Func<object, bool> CanExecuteCondition;

        public MVVMGenericCommand(Action<object> action, Func<object, bool> canExecuteFunc)
        {
            this.CommandExecute = action;
            this.CanExecuteCondition = canExecuteFunc;
        }

#pragma warning disable 67
        public event EventHandler? CanExecuteChanged;
#pragma warning restore 67

        public bool CanExecute(object parameter)
        {
            return this.CanExecuteCondition(parameter);
        }

        public void Execute(object parameter)
        {
            CommandExecute(parameter);
        }

        /// <summary>
        /// Call after any state read by the predicate changes, so bound controls query CanExecute
        /// again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
