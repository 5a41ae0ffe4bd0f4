using System;

namespace GARTARO.C1.Framework
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Runs the action with the value when the value is not null.
        /// </summary>
        public static void IfNotNull<T>(this T? argValue, Action<T> argAction) where T : class
        {
            if (argValue != null)
            {
                argAction(argValue);
            }
        }
    }
}
