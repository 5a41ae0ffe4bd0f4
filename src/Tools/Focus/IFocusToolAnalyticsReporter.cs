/*
 * Records focus tool usage: snap-to-eye calculation, modification and panning per variant id, plus
 * viewer zoom level and the chosen focus area.
 */
using System;

namespace GARTARO.C1.ViewModels.Tools.Focus
{
    public interface IFocusToolAnalyticsReporter
    {
        void RecordSnapToEyeFocusCenterCalculated(Guid argVariantId);
        void RecordSnapToEyeFocusCenterModified(Guid argVariantId);
        void RecordSnapToEyePanning(Guid argVariantId);
        void TrackViewerZoomLevel(float argZoomLevel);
        void TrackFocusArea(FocusAreaOption argFocusArea);
    }
}
