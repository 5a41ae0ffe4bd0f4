/*
 * Controls a background job with a typed parameter; Stop takes a timeout, and processing state
 * changes raise an event with a bool.
 */
using System;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
    public interface IBackgroundProcessor<T>
    {
        bool IsRunning { get; }
        event Action<bool> IsProcessingStateChanged;
        void Start();
        void Stop(TimeSpan argTimeout);
        void SetParameter(T argValue);
    }
}
