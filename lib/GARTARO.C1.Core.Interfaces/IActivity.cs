using System;

namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// The states of an activity that its owner reacts to.
    /// </summary>
    public enum ActivityState
    {
        CancelRequested
    }

    /// <summary>
    /// Tells the owner of an activity that the activity's state changed.
    /// </summary>
    public class ActivityStateChangedEventArgs : EventArgs
    {
        public ActivityStateChangedEventArgs(ActivityState argState)
        {
            State = argState;
        }

        public ActivityState State { get; }
    }

    /// <summary>
    /// A long-running piece of work shown to the user with its progress; the user may ask to cancel it.
    /// </summary>
    public interface IActivity
    {
        double CurrentStep { get; set; }

        double TotalSteps { get; }

        /// <summary>
        /// The line of text under the activity's title.
        /// </summary>
        string Detail { get; set; }

        event EventHandler<ActivityStateChangedEventArgs> ActivityStateChanged;

        void Start();

        void Stop();
    }
}
