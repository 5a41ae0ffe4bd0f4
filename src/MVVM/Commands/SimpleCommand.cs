using System;
using System.Windows.Input;
using GARTARO.C1.Framework.Extensions;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.MVVM.Commands
{
    /// <summary>
    /// Command class that supports typed objects for parameter handling.
    /// Provides a default <see cref="Object"/> typed environment if object typed access is needed
    /// or preferred.
    /// </summary>
    public class SimpleCommand : SimpleCommand<object>
    {
        /// <summary>
        /// Uses generic methods and casts the login into under the hood.
        /// </summary>
        /// <param name="argActionToExecute">DisplayName of the action to execute.</param>
        /// <param name="argCanExecute">The default value for <see cref="CanExecute"/> - Defaults to <c>true</c>.</param>
        public SimpleCommand(Action<object?> argActionToExecute, bool argCanExecute = true)
            : base(argActionToExecute, argCanExecute)
        {
        }
    }

    /// <summary>
    /// View command for implementation independent functions. It uses specific typing
    /// for the runtime parameter. By controlling the typing itself the respective
    /// Controller, ViewModel or factory methods ensure argument types - which saves overhead for runtime type checks.
    /// </summary>
    /// <typeparam name="T">Type of the parameter.</typeparam>
    public class SimpleCommand<T> : ICommand
    {
        /// <summary>
        /// A null action is allowed and makes both Execute methods do nothing.
        /// </summary>
        private readonly Action<T?>? m_actionToExecute;
        private          bool        m_canExecute;

        /// <summary>
        /// Create command using generic types.
        /// </summary>
        /// <param name="argActionToExecute">Name of the action to execute or null.</param>
        /// <param name="argCanExecute">The default value for <see cref="CanExecute"/> - Defaults to <c>true</c>.</param>
        public SimpleCommand(Action<T?>? argActionToExecute, bool argCanExecute = true)
        {
            this.m_actionToExecute = argActionToExecute;
            this.m_canExecute      = argCanExecute;
            this.CanExecuteChanged.RaiseEvent(this);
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
                // Raises CanExecuteChanged only on a real change.
                if (value != m_canExecute)
                {
                    this.m_canExecute = value;
                    this.CanExecuteChanged.RaiseEvent(this);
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
        /// <remarks>
        /// Because this method is initialized in conflict with 
        /// <see cref="ICommand"/> - The parameter type is <see cref="Object"/>
        /// so no generic variant would work. To fall back to
        /// generic solution use the "typeless" variant: 
        /// CanExecute
        /// and definitely not that: 
        /// <code>
        /// bool ICommand.CanExecute(object argParameter)
        /// </code>
        /// </remarks>
        bool ICommand.CanExecute(object? argParameter)
        {
            // The parameter is ignored; only the flag decides.
            return this.m_canExecute;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        public void Execute(T? argParameter)
        {
            // Typed entry point that callers can use directly without going through the object
            // cast.
            this.m_actionToExecute?.Invoke(argParameter);
        }

        /// <summary>
        /// Explicitly implements the method as need by <see cref="ICommand"/>.
        /// </summary>
        /// <param name="argParameter">Parameter to pass.</param>
        void ICommand.Execute(object? argParameter)
        {
            // The parameter is cast to T: a wrong type throws, and a null with a value-type T
            // throws. For SimpleCommand (T is object) any parameter passes through.
            this.m_actionToExecute?.Invoke((T)argParameter!);
        }
    }
}
