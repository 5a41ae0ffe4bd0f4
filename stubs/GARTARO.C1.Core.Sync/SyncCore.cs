// Stand-in for the native sync engine's interop surface: the callback types it hands to the main-thread handler.
namespace GARTARO.C1.Core.Sync
{
    /// <summary>
    /// The native sync engine; the managed side sees only the types of the callbacks it passes.
    /// </summary>
    public static class SyncCore
    {
        /// <summary>
        /// Completes a piece of work that the engine queued for the main thread.
        /// </summary>
        public delegate void MainQueueDispatcherCompletionFnType(nint argContext);

        /// <summary>
        /// A callback of the engine, such as a timer tick.
        /// </summary>
        public delegate void GeneralCallbackFnType(nint argContext);
    }
}
