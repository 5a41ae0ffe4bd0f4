/*
 * Runs an asynchronous action as a command that disables itself while it runs: m_isExecuting is
 * set for the duration of ExecuteAsync, and ICommand.CanExecute reports its inverse.
 * CanExecuteChanged is raised on entering and again on leaving, so bound controls re-query both
 * times. The ICommand.Execute path starts the task without awaiting it and routes errors through a
 * private handler that records the exception.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GARTARO.C1.Framework.Extensions;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.MVVM.Commands
{
    /// <summary>
    /// Basic implementation of <see cref="ICommandAsync" />.
    /// </summary>
    public class SimpleCommandAsync : ICommandAsync, ICommand
    {
        private readonly Func<Task> m_actionToExecute;
        /// <summary>
        /// Guards reentry: while true, a further ExecuteAsync call returns a completed task without
        /// invoking the action.
        /// </summary>
        private bool m_isExecuting;

        public SimpleCommandAsync(Func<Task> argActionToExecute)
        {
            m_actionToExecute = argActionToExecute;
        }

        private void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public async Task ExecuteAsync()
        {
            if (!this.m_isExecuting)
            {
                try
                {
                    this.m_isExecuting = true;
                    this.RaiseCanExecuteChanged();

                    await this.m_actionToExecute();
                }
                finally
                {
                    // Reset in finally so the command becomes executable again even when the
                    // action throws or its task faults.
                    this.m_isExecuting = false;
                    this.RaiseCanExecuteChanged();
                }
            }
        }

#pragma warning disable 67
        public event EventHandler? CanExecuteChanged;
#pragma warning restore 67

        bool ICommand.CanExecute(object? argParameter)
        {
            return !this.m_isExecuting;
        }

        void ICommand.Execute(object? argParameter)
        {
            ErrorHandlerFromExecutedAction errorHandler = new();

            ExecuteAsync().FireAndForget(errorHandler);
            // Only an exception that the handler has already recorded when FireAndForget returns
            // is rethrown here to the caller of Execute.
            if (errorHandler.ExceptionFromExecutedAction != null)
            {
                throw errorHandler.ExceptionFromExecutedAction;
            }
        }

        /// <summary>
        /// Simple error handler to cache exception for later use.
        /// </summary>
        /// <seealso cref="GARTARO.C1.Framework.Extensions.TaskExtensions.ITaskErrorHandler" />
        private class ErrorHandlerFromExecutedAction : GARTARO.C1.Framework.Extensions.TaskExtensions.ITaskErrorHandler
        {
            /// <summary>
            /// Gets the exception that was thrown in this instance (if any).
            /// </summary>
            public Exception? ExceptionFromExecutedAction { get; private set; }

            /// <summary>
            /// Handles the error.
            /// </summary>
            /// <param name="argException">The exception.</param>
            public void HandleError(Exception argException)
            {
                ExceptionFromExecutedAction = argException;
            }
        }
    }
}
