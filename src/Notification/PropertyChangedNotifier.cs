using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GARTARO.ResharperAnnotations;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.Notification
{
    /// <summary>
    /// Basic implementation for <see cref="INotifyPropertyChanged"/>.
    /// Use this as tool within other classes to keep them free from such implementation.
    /// </summary>
    public class PropertyChangedNotifier : INotifyPropertyChanged
    {

        /// <summary>
        /// Sender used for every event, so a class that composes this helper appears as the sender
        /// itself.
        /// </summary>
        private readonly object m_owner;

        /// <summary>
        /// Instantiate class with the instance itself as notification owner.
        /// </summary>
        public PropertyChangedNotifier()
        {
            m_owner = this;
        }

        /// <summary>
        /// Instantiate class with another instance as notification owner.
        /// </summary>
        /// <param name="argOwner">Owner object</param>
        public PropertyChangedNotifier(object argOwner)
        {
            // The owner is not checked; a null owner produces events with a null sender.
            m_owner = argOwner;
        }

        /// <summary>
        /// Notifies the property changed unconditionally.
        /// </summary>
        /// <param name="argPropertyName">Name of the property.</param>
        public void NotifyChange([CallerMemberName] string? argPropertyName = null)
        {
            // Raises the event even when the value did not change.
            OnPropertyChanged(argPropertyName);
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
            // Static Equals treats two nulls as equal and uses the type's overridden Equals; value
            // types are boxed. Example: new 5 and old 5 return false without calling the setter.
            if (Equals(argNewValue, argOldValue))
            {
                return false;
            }
            // The setter runs before the event so handlers read the new value.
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
            // The field is already overwritten when the event fires.
            if (!this.UpdateIfValueChanged(argNewValue, ref argOldValue)) return false;

            OnPropertyChanged(argPropertyName);
            return true;
        }

        /// <summary>
        /// Sets new value if values are different.
        /// </summary>
        /// <typeparam name="T">Type of the values</typeparam>
        /// <param name="argNewValue">The new value.</param>
        /// <param name="argOldValue">The old value to be compared with <paramref name="argNewValue"/> and overwritten with the new value if needed.</param>
        /// <returns>
        ///   <c>True</c> if values where different otherwise <c>false</c>
        /// </returns>
        public bool UpdateIfValueChanged<T>(T argNewValue, ref T argOldValue)
        {
            // Raises no event; callers that want notification use the ref overload of
            // NotifyIfValueChanged.
            if (Equals(argNewValue, argOldValue)) return false;

            argOldValue = argNewValue; // Always update, we want the oldest old value
            return true;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Triggers a property change event.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        public void OnPropertyChanged([CallerMemberName] string? argPropertyName = null)
        {
            // A null or empty name is taken by WPF bindings to mean that all properties changed.
            this.PropertyChanged?.Invoke(m_owner, new PropertyChangedEventArgs(argPropertyName));
        }

        /// <summary>
        /// Removes any <see cref="PropertyChanged"/> event handler.
        /// </summary>
        protected void ClearPropertyChangedEventHandler()
        {
            // Removes every subscriber, including ones added from outside; only derived classes
            // can call it.
            this.PropertyChanged = null;
        }
    }
}
