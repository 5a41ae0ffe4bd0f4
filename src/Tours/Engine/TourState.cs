namespace GARTARO.C1.ViewModels.Tours.Engine;

public enum TourState
{
    NotStarted, // Currently not used - would be relevant to something that states that the tour was not started yet. But tours are not preloaded at the moment 
    /// <summary>
    /// The only non-final state in use. Every state listed after it ends the tour.
    /// </summary>
    Running,
    Completed, // Tour was successfully completed
    ForceStopped, // Clean exit by explicit cancel call
    SkippedOrPostponed, // Clean exit by user clicking skip or determining that now is not a good time to show tour
    Error, // Something went wrong.
}
