/*
 * Starts and force-stops tours; TryLaunch reports success, and its optional flag marks a launch as
 * user initiated.
 */
using GARTARO.C1.ViewModels.Tours.Entities;

namespace GARTARO.C1.ViewModels.Tours.Engine
{
    public interface ITourLauncher
    {
        public bool IsPresenting { get; }
        public bool IsUserInitiatedTourRunning { get; }
        public bool TryLaunch(ITour argTour, bool argIsUserInitiated = false);
        public bool ForceStop();
    }
}
