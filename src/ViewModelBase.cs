using System;
using GARTARO.C1.ViewModels.Notification;

namespace GARTARO.C1.ViewModels
{
    /// <summary>
    /// Base of the view models: property change notification through <see cref="PropertyChangedNotifier"/>.
    /// </summary>
    public abstract class ViewModelBase : PropertyChangedNotifier
    {
        /// <summary>
        /// Identifies the view model, e.g. as a message bus subscriber; unique per instance.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();
    }
}
