using System.Windows.Input;
using GARTARO.C1.Core.Interfaces.Commands;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.MVVM.Interfaces;

namespace GARTARO.C1.ViewModels.MVVM.Commands
{
    /// <summary>
    /// Wrapper of ICommand to be used in Vm of applicaiton
    /// It extends the MVVM pure ICommand to allow
    /// the ability to control and stop the execution of
    /// some commands that are present in menus or on buttons
    /// </summary>
    /// <seealso cref="System.Windows.Input.ICommand" />
    public abstract class CaptureOneExtendedCommand : ICommand, IAvailabilityProvider
    {
        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// Needed to forward the call across the composite hierarchy.
        /// </summary>
        public abstract event System.EventHandler? CanExecuteChanged;
        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public abstract void Execute(object? parameter);
        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        ///   <see langword="true" />.
        /// </returns>
        public abstract bool CanExecute(object? parameter);
        /// <summary>
        /// Gets a value indicating whether this instance is available.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if this instance is available; otherwise, <see langword="false" />.
        /// </value>
        public abstract bool IsAvailable { get; }
}
}
