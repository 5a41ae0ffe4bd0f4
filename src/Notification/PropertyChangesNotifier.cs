using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GARTARO.ResharperAnnotations;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.Notification
{
    /// <summary>
    /// Basic implementation for <see cref="INotifyPropertyChanged"/> and <see cref="INotifyPropertyChanging"/>.
    /// Use this as tool within other classes to keep them free from such implementation.
    /// </summary>
    public class PropertyChangesNotifier : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Sender used for both Changing and Changed events, so a composing class appears as the
        /// sender.
        /// </summary>
        private readonly object m_owner;

        /// <summary>
        /// Instantiate class with the instance itself as notification owner.
        /// </summary>
        public PropertyChangesNotifier()
        {
            m_owner = this;
        }

        /// <summary>
        /// Instantiate class with another instance as notification owner.
        /// </summary>
        /// <param name="argOwner">Owner object</param>
        public PropertyChangesNotifier(object argOwner)
        {
            // The owner is not checked; a null owner produces events with a null sender.
            m_owner = argOwner;
        }
        /// <summary>
        /// Notifies the change if the values are different.
        /// </summary>
        /// <typeparam name="T">Type of the values</typeparam>
        /// <param name="argNewValue">The new value.</param>
        /// <param name="argOldValue">The old value.</param>
        /// <param name="argSetter">The setter delegate.</param>
        /// <param name="argPropertyName">Name of the property.</param>
        /// <returns>
        ///   <c>True</c> if values where different otherwise <c>false</c>
        /// </returns>
        public bool NotifyIfValueChanged<T>(T argNewValue, T argOldValue, Action<T> argSetter, [CallerMemberName] string? argPropertyName = null)
        {
            // Order on change: PropertyChanging, then the setter, then PropertyChanged, so
            // Changing handlers still observe the old value.
            if (Equals(argNewValue, argOldValue))
            {
                return false;
            }

            this.OnPropertyChanging(argPropertyName);
            argSetter(argNewValue);
            OnPropertyChanged(argPropertyName);
            return true;
        }

        /// <summary>
        /// Notifies the change if the values are different.
        /// </summary>
        /// <typeparam name="T">Type of the values</typeparam>
        /// <param name="argNewValue">The new value.</param>
        /// <param name="argGetter">Getter delegate to obtain old value.</param>
        /// <param name="argSetter">The setter delegate.</param>
        /// <param name="argPropertyName">Name of the property.</param>
        /// <returns>
        ///   <c>True</c> if values where different otherwise <c>false</c>
        /// </returns>
        public bool NotifyIfValueChanged<T>(T argNewValue, Func<T> argGetter, Action<T> argSetter, [CallerMemberName] string? argPropertyName = null)
        {
            // The getter is called exactly once per call.
            if (Equals(argNewValue, argGetter()))
            {
                return false;
            }

            this.OnPropertyChanging(argPropertyName);
            argSetter(argNewValue);
            OnPropertyChanged(argPropertyName);
            return true;
        }

        /// <summary>
        /// Sets new value and notifies the change if the values are different.
        /// </summary>
        /// <typeparam name="T">Type of the values</typeparam>
        /// <param name="argNewValue">The new value.</param>
        /// <param name="argOldValue">The old value to be compared with <paramref name="argNewValue"/> and overwritten with the new value if needed.</param>
        /// <param name="argPropertyName">Name of the property.</param>
        /// <returns>
        ///   <c>True</c> if values where different otherwise <c>false</c>
        /// </returns>
        public bool NotifyIfValueChanged<T>(T argNewValue, ref T argOldValue, [CallerMemberName] string? argPropertyName = null)
        {
            // UpdateIfValueChanged has already raised PropertyChanging, so only PropertyChanged is
            // raised here; raising Changing here too would send it twice.
            if (!this.UpdateIfValueChanged(argNewValue, ref argOldValue, argPropertyName)) return false;

            OnPropertyChanged(argPropertyName);
            return true;
        }

        /// <summary>
        /// Sets new value if values are different.
        /// </summary>
        /// <typeparam name="T">Type of the values</typeparam>
        /// <param name="argNewValue">The new value.</param>
        /// <param name="argOldValue">The old value to be compared with <paramref name="argNewValue"/> and overwritten with the new value if needed.</param>
        /// <param name="argPropertyName">Name of the property to be used for transition events if needed.</param>
        /// <returns>
        ///   <c>True</c> if values where different otherwise <c>false</c>
        /// </returns>
        public bool UpdateIfValueChanged<T>(T argNewValue, ref T argOldValue, [CallerMemberName] string? argPropertyName = null)
        {
            // Unlike the helper in PropertyChangedNotifier, this one raises PropertyChanging
            // before the field is overwritten.
            if (Equals(argNewValue, argOldValue)) return false;

            OnPropertyChanging(argPropertyName);
            // ReSharper disable once RedundantAssignment
            argOldValue = argNewValue; // Always update, we want the oldest old value
            return true;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Occurs when a property value is about to change.
        /// </summary>
        public event PropertyChangingEventHandler? PropertyChanging;

        /// <summary>
        /// Triggers a <see cref="PropertyChanging"/> event.
        /// </summary>
        public void OnPropertyChanging([CallerMemberName] string? argPropertyName = null)
        {
            // A null or empty name stands for all properties, as with PropertyChanged.
            this.PropertyChanging?.Invoke(m_owner, new PropertyChangingEventArgs(argPropertyName));
        }

        /// <summary>
        /// Triggers a <see cref="PropertyChanged"/> event.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        public void OnPropertyChanged([CallerMemberName] string? argPropertyName = null)
        {
            this.PropertyChanged?.Invoke(m_owner, new PropertyChangedEventArgs(argPropertyName));
        }

        /// <summary>
        /// Removes any <see cref="PropertyChanged"/> event handler.
        /// </summary>
        protected void ClearPropertyChangedEventHandler()
        {
            // Only PropertyChanged subscribers are removed; PropertyChanging subscribers stay
            // attached.
            this.PropertyChanged = null;
        }
    }
}
