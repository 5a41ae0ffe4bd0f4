/*
 * Raises plain, property-changed and property-changing events with one null-conditional call, so
 * an event with no subscribers is skipped instead of throwing.
 */
using System;
using System.ComponentModel;

namespace GARTARO.C1.Framework.Extensions
{
    /// <summary>
    /// Raises events when they have subscribers.
    /// </summary>
    public static class EventHandlerExtensions
    {
        /// <summary>
        /// The handler arrives as a copy of the caller's delegate, so an unsubscribe on another
        /// thread cannot null it between the check and the call.
        /// </summary>
        public static void RaiseEvent(this EventHandler? argHandler, object argSender)
        {
            argHandler?.Invoke(argSender, EventArgs.Empty);
        }

        /// <summary>
        /// The caller builds the event arguments, and they are passed through unchanged.
        /// </summary>
        public static void RaiseEvent(this PropertyChangedEventHandler? argHandler, object argSender, PropertyChangedEventArgs argArgs)
        {
            argHandler?.Invoke(argSender, argArgs);
        }

        public static void RaiseEvent(this PropertyChangingEventHandler? argHandler, object argSender, PropertyChangingEventArgs argArgs)
        {
            argHandler?.Invoke(argSender, argArgs);
        }
    }
}
