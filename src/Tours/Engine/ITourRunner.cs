/*
 * Exposes a tour's state, its steps as an ordered read-only list, the active step if any, and a
 * forced stop.
 */
using System.Collections.Generic;
using GARTARO.C1.ViewModels.Tours.Entities;

namespace GARTARO.C1.ViewModels.Tours.Engine
{
    public interface ITourRunner
    {
        TourState State { get; }

        ITourStep? ActiveStep { get; }

        IReadOnlyList<ITourStep> Steps { get; }

        void ForceStop();
    }
}
