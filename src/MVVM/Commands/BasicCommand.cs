using System;
using System.Windows.Input;
using GARTARO.C1.Framework.Extensions;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.MVVM.Commands
{
    /// <summary>
    /// Classic command for usage with button etc.
    /// </summary>
    /// <seealso cref="System.Windows.Input.ICommand" />
    public sealed class BasicCommand : ICommand
    {
        private readonly Action m_actionToExecute;
        /// <summary>
        /// Mutable flag that the CanExecute setter changes and that ICommand.CanExecute reports.
        /// </summary>
        private bool            m_canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicCommand"/> class.
        /// </summary>
        /// <param name="argActionToExecute">DisplayName of the action to execute.</param>
        /// <param name="argCanExecute">The default value for <see cref="CanExecute"/> - Defaults to <c>true</c>.</param>
        public BasicCommand(Action argActionToExecute, bool argCanExecute = true)
        {
            this.m_actionToExecute = argActionToExecute;
            this.m_canExecute      = argCanExecute;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this command can be executed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can execute; otherwise, <c>false</c>.
        /// </value>
        public bool CanExecute
        {
            get
            {
                return this.m_canExecute;
            }
            set
            {
                // Raises CanExecuteChanged only on a real change; setting the same value again
                // sends nothing.
                if (value != m_canExecute)
                {
                    this.m_canExecute = value;
                    CanExecuteChanged.RaiseEvent(this);
                }
            }
        }

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event EventHandler? CanExecuteChanged;

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="argParameter">Data used by the command.
        /// If the command does not require data to be passed, this object can be set to a null reference</param>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        bool ICommand.CanExecute(object argParameter)
        {
            // The command parameter is ignored; only the flag decides.
            return this.m_canExecute;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="argParameter">Data used by the command.
        /// If the command does not require data to be passed, this object can be set to a null reference</param>
        void ICommand.Execute(object argParameter)
        {
            // The command parameter is ignored and does not reach the action; the action runs even
            // if the flag is false, because WPF is the one that checks CanExecute.
            this.m_actionToExecute();
        }
    }
}
