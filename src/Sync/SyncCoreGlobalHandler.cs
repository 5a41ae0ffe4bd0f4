/*
 * Lets callers that hold only integer handles reach a handler instance and its main-thread
 * dispatcher. Each instance gets a number in a static table of weak references, and the static
 * methods look that number up and forward to the instance. Through them callers run completions on
 * the dispatcher thread, with or without waiting, and create, cancel and release dispatcher timers
 * by numeric id. Timer work runs inside Dispatcher.Invoke, so the timers and the timer table are
 * touched only on that thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using GARTARO.C1.Core.Sync;

namespace GARTARO.C1.ViewModels.Sync
{
    public class SyncCoreGlobalHandler
    {
        /// <summary>
        /// Weak references let a handler be collected while still registered; the static methods
        /// then find no target and do nothing, or return zero in CreateTimer.
        /// </summary>
        private static Dictionary<nint,System.WeakReference<SyncCoreGlobalHandler>> m_allInstances = new Dictionary<nint, System.WeakReference<SyncCoreGlobalHandler>>();
        private static nint m_instanceIdentifier = IntPtr.Zero;
        private readonly Dispatcher m_mainThreadDispatcher;
        private nint m_nextTimerId = IntPtr.Zero;
        private readonly Dictionary<nint, DispatcherTimer> m_timers = new Dictionary<nint, DispatcherTimer>();
        private nint m_thisIdentifier = IntPtr.Zero;

        public SyncCoreGlobalHandler(Dispatcher argMainThreadDispatcher)
        {
            // Pre-increment, so the first handler gets 1, the second 2, and so on across all
            // instances.
            m_thisIdentifier = ++m_instanceIdentifier;
            m_allInstances[m_thisIdentifier] = new WeakReference<SyncCoreGlobalHandler>(this);
            m_mainThreadDispatcher = argMainThreadDispatcher;
        }

        public nint GetThisIdentifier()
        {
            return m_thisIdentifier;
        }

        public static void MainThreadDispatch(nint argThisIdentifier, nint argContext, bool argAsync, SyncCore.MainQueueDispatcherCompletionFnType argCompletion)
        {
            // The indexer throws KeyNotFoundException for a number that GetThisIdentifier never
            // returned.
            m_allInstances[argThisIdentifier].TryGetTarget(out SyncCoreGlobalHandler scgh);
            scgh?.MainThreadDispatch(argContext, argAsync, argCompletion);
        }
        
        public void MainThreadDispatch(nint argContext, bool argAsync, SyncCore.MainQueueDispatcherCompletionFnType argCompletion)
        {
            // Async queues the completion and returns at once; otherwise the caller blocks until
            // the completion has run on the dispatcher thread.
            if (argAsync)
            {
                m_mainThreadDispatcher.BeginInvoke(() =>
                {
                    argCompletion(argContext);
                });
            }
            else
            {
                m_mainThreadDispatcher.Invoke(() =>
                {
                    argCompletion(argContext);
                });
            }
        }
        
        public static nint CreateTimer(nint argThisIdentifier, bool argRepeats, long argIntervalMs, SyncCore.GeneralCallbackFnType argCallback, nint argContext)
        {
            if (!m_allInstances[argThisIdentifier].TryGetTarget(out SyncCoreGlobalHandler scgh))
            {
                return IntPtr.Zero;
            }
           return scgh.CreateTimer(argRepeats, argIntervalMs, argCallback, argContext);
        }
        
        public nint CreateTimer(bool argRepeats, long argIntervalMs, SyncCore.GeneralCallbackFnType argCallback, nint argContext)
        {
            nint timerId = IntPtr.Zero;
            // Building the timer inside Invoke ties it to this handler's dispatcher and keeps
            // m_timers on that thread; the caller waits, so timerId is set before it is returned.
            m_mainThreadDispatcher.Invoke(() =>
            {
                // Post-increment: the id handed out is the counter's value before this call.
                timerId = m_nextTimerId++;
                DispatcherTimer timer = new DispatcherTimer
                {
                    Interval = TimeSpan.FromMilliseconds(argIntervalMs)
                };
                timer.Tick += (sender, e) =>
                {
                    // Ticks that arrive after Stop are ignored.
                    if (!timer.IsEnabled)
                    {
                        return;
                    }
                    
                    argCallback(argContext);
                    
                    // A one-shot timer stops after its first callback but stays in m_timers until
                    // ReleaseTimer.
                    if (!argRepeats)
                    {
                        timer.Stop();
                    }
                };
                timer.Start();
                m_timers[timerId] = timer;
            });
            
            return timerId;
        }
        
        public static void ReleaseTimer(nint argThisIdentifier, nint argTimerId)
        {           
            m_allInstances[argThisIdentifier].TryGetTarget(out SyncCoreGlobalHandler scgh);
            scgh?.ReleaseTimer(argTimerId);
        }
        
        public void ReleaseTimer(nint argTimerId)
        {
            m_mainThreadDispatcher.Invoke(() =>
            {
                // Stops the timer and removes its entry; an unknown id is ignored.
                if (m_timers.TryGetValue(argTimerId, out DispatcherTimer timer))
                {
                    timer.Stop();
                    m_timers.Remove(argTimerId);
                }
            });
        }
        
        public static void CancelTimer(nint argThisIdentifier, nint argTimerId)
        {
            m_allInstances[argThisIdentifier].TryGetTarget(out SyncCoreGlobalHandler scgh);
            scgh?.CancelTimer(argTimerId);
        }
        
        public void CancelTimer(nint argTimerId)
        {
            m_mainThreadDispatcher.Invoke(() =>
            {
                // Stops the timer but keeps its entry, unlike ReleaseTimer; an unknown id is
                // ignored.
                m_timers.TryGetValue(argTimerId, out DispatcherTimer timer);
                timer?.Stop();
            });
        }
    }
}
