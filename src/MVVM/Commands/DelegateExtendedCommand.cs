using System;
using System.Windows.Input;
using GARTARO.C1.Core.Interfaces.Commands;
using GARTARO.C1.Framework.Extensions;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.MVVM.Commands
{
    /// <summary>
    /// Extended version of the RelayCommand that allows to control and stop the execution of some commands that are exposed through buttons or menu items
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="GARTARO.C1.ViewModels.MVVM.Commands.CaptureOneExtendedCommand" />
    public class DelegateExtendedCommand<T> : CaptureOneExtendedCommand,
                                              System.ComponentModel.INotifyPropertyChanged,
                                              System.ComponentModel.INotifyPropertyChanging
    {
        /// <summary>
        /// Controls whether it is available
        /// </summary>
        private bool mIsAvailable;
        /// <summary>
        /// Gets or sets the command action execute.
        /// </summary>
        /// <value>The command action execute.</value>
        private Action<T> CommandActionExecute { get; set; }
        /// <summary>
        /// Gets or sets the command can execute.
        /// </summary>
        /// <value>The command can execute.</value>
        private Func<T, bool>? CommandCanExecute { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateExtendedCommand{T}"/> class.
        /// </summary>
        /// <param name="executeAction">The execute action.</param>
        /// <param name="canExecuteFunc">The can execute function.</param>
        /// <param name="isAvailable">if set to <c>true</c> [is available].</param>
        /// <exception cref="System.ArgumentNullException">Passed delegate methods cannot be null</exception>
        public DelegateExtendedCommand(Action<T> executeAction, Func<T, bool>? canExecuteFunc = null, bool isAvailable = true)
        {
            // Only the execute delegate is required; a null predicate means the command can
            // execute whenever it is available.
            if (executeAction == null)
            {
                throw new ArgumentNullException();
            }
            CommandActionExecute = executeAction;
            CommandCanExecute = canExecuteFunc;
            // The field starts as false, so passing false returns early without events, while
            // passing true raises IsAvailable change events and requests a requery.
            SetIsAvailable(isAvailable);
        }
        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        ///   <see langword="true" /> if this command can be executed; otherwise, <see langword="false" />.
        /// </returns>
        public override bool CanExecute(object? parameter)
        {
            // Availability overrides the predicate: an unavailable command is never executable.
            if (!IsAvailable)
            {
                return false;
            }
            // The parameter is cast to T, so the bound CommandParameter must be a T; a null
            // parameter with a value-type T throws on the cast.
            return CommandCanExecute == null || CommandCanExecute((T)parameter!);
        }

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public override event EventHandler? CanExecuteChanged
        {
            // Handlers are attached to WPF's static RequerySuggested, which holds them weakly and
            // raises them on any requery, so subscribers must keep their own reference to the
            // handler.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public override void Execute(object? parameter)
        {
            // Same cast rule as in CanExecute; Execute does not check IsAvailable or the predicate
            // itself.
            CommandActionExecute((T)parameter!);
        }

        /// <summary>
        /// Suggests to CommandManager that the Command can/cannot be executed
        /// </summary>
        internal void SuggestCanExecuteUpdateInternal()
        {
            // Queues a requery for every command that relies on CommandManager, not just this one.
            CommandManager.InvalidateRequerySuggested();
        }
        /// <summary>
        /// Sets the availability of the command
        /// It is exposed as interface
        /// </summary>
        /// <param name="value"></param>
        public void SetIsAvailable(bool value)
        {
            // Setting the same value again raises nothing and requests no requery.
            if (mIsAvailable == value)
            {
                return;
            }
            // Order: PropertyChanging, field update, PropertyChanged, then the requery, so
            // Changing handlers still read the old value.
            NotifyPropertyChange("IsAvailable", false);
            mIsAvailable = value;
            NotifyPropertyChange("IsAvailable", true);
            SuggestCanExecuteUpdateInternal();
        }
        /// <summary>
        /// Determine if it is available
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                return mIsAvailable;
            }
        }
        public event System.ComponentModel.PropertyChangingEventHandler? PropertyChanging;
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Notifies the execution possibility changed.
        /// Called when there is a need to update the execution possibility
        /// due to internal state of the applicaiton
        /// </summary>
        public void NotifyExecutionPossibilityChanged()
        {
            // Without a predicate, the result depends only on availability, which SetIsAvailable
            // already requeries.
            if (CommandCanExecute == null)
            {
                return;
            }
            SuggestCanExecuteUpdateInternal();
        }
        /// <summary>
        /// Used to communicate with the INotifyPropertyChanged /
        /// INotifyPropertyChanging interface
        /// </summary>
        /// <param name="propertyName">
        ///     The name of the property.
        /// </param>
        /// <param name="changeFinished">
        ///     Determines whether a property has changed (true) or is going to change (false)
        /// </param>
        protected void NotifyPropertyChange(string propertyName, bool changeFinished)
        {
            // true raises PropertyChanged, false raises PropertyChanging; both use this command as
            // sender.
            if (changeFinished)
            {
                this.PropertyChanged.RaiseEvent(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                return;
            }
            this.PropertyChanging.RaiseEvent(this, new System.ComponentModel.PropertyChangingEventArgs(propertyName));
        }
    }
}
