using System;
using System.Threading.Tasks;

namespace GARTARO.C1.Framework.Extensions
{
    /// <summary>
    /// Helpers for tasks that nobody awaits.
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// Receives the exception of a task that was not awaited.
        /// </summary>
        public interface ITaskErrorHandler
        {
            void HandleError(Exception argException);
        }

        /// <summary>
        /// Lets the task run on without awaiting it; its exception goes to <paramref name="argErrorHandler"/>,
        /// at once when the task has already failed, else when it fails.
        /// </summary>
        public static async void FireAndForget(this Task argTask, ITaskErrorHandler argErrorHandler)
        {
            try
            {
                await argTask;
            }
            catch (Exception exception)
            {
                argErrorHandler.HandleError(exception);
            }
        }
    }
}
