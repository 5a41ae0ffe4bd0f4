using System;
using System.ComponentModel;
using System.Windows.Input;
using GARTARO.C1.Core.Interfaces.Commands;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.MVVM.Commands
{
    /// <summary>
    /// Converts a <see cref="ICaptureOneCommand"/> to a <see cref="ICommand"/>.
    /// <para/><br/>
    /// Expected to be used when a WPF object is to execute an existing <see cref="ICaptureOneCommand"/>
    /// </summary>
    /// <seealso cref="System.Windows.Input.ICommand" />
    public class CaptureOneCommandAsICommand : ICommand
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="argCommand">The command to wrap.</param>
        public CaptureOneCommandAsICommand(ICaptureOneCommand argCommand)
        {
            // Exposes a wrapped ICaptureOneCommand to WPF.
            this.m_command = argCommand;

            // The weak event manager lets the wrapper be collected while the wrapped command
            // lives; all property names are received and filtered in OnCommandPropertyChanged.
            PropertyChangedEventManager.AddHandler(argCommand, this.OnCommandPropertyChanged, string.Empty);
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
        public bool CanExecute(object argParameter)
        {
            // The parameter is ignored; the wrapped command's state decides.
            return this.m_command.CanExecute;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="argParameter">Data used by the command.
        /// If the command does not require data to be passed, this object can be set to a null reference</param>
        public void Execute(object argParameter)
        {
            // The parameter is not passed on; the wrapped command executes without one.
            this.m_command.Execute();
        }

        /// <summary>
        /// Raises the CanExecuteChanged event when the ICaptureOneCommand's CanExecute property changes.
        /// </summary>
        /// <param name="argSender">Sender of the event.</param>
        /// <param name="argArgs">Event arguments.</param>
        private void OnCommandPropertyChanged(object argSender, PropertyChangedEventArgs argArgs)
        {
            // The literal must equal the name the wrapped command raises; a notification with a
            // null or empty name does not match it and raises no CanExecuteChanged.
            if (argArgs.PropertyName == "CanExecute")
            {
                this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private readonly ICaptureOneCommand m_command;
    }
}
