/*
 * Keeps the snapping anchor for brush strokes and converts points between screen and raw
 * coordinates around a shared BrushSnapper. The anchor is stored in raw coordinates and turned
 * back into a screen point each time it is used, so it follows the current raw-to-screen mapping.
 * UpdateSnapState sets a new anchor, clears the snap axis and records the layer GUID and cursor
 * tool that CanSnap later compares against. UpdateOnMouseUp snaps the stroke's last point and
 * makes it the next anchor.
 */
using System;
using GARTARO.C1.Framework.Input;
using GARTARO.C1.ImageCoreWrapper.CoordinateSystem;
using GARTARO.C1.ViewModels.CursorTools;
using System.Windows;

namespace GARTARO.C1.ViewModels.Viewer.Layers.LocalAdjustments
{
    public class BrushSnapperViewModel
    {
        private readonly Func<RawCoordinate, Point> m_rawToScreen;
        private readonly Func<Point, RawCoordinate> m_screenToRaw;
        private readonly BrushSnapper m_snapper;
        private readonly Func<CursorTool> m_selectedCursorTool;
        
        /// <summary>
        /// Null until the first UpdateSnapState records the selected tool.
        /// </summary>
        private CursorTool? m_previousCursor;
        /// <summary>
        /// Snap anchor in raw coordinates, keeping the pressure and timestamp of the point it was
        /// made from.
        /// </summary>
        private StylusPointWithTimeStamp m_originalRawStylusPoint;
        private Guid m_previousLayerGuid;

        /// <summary>
        /// True when the selected cursor tool differs from the one recorded by the last
        /// UpdateSnapState.
        /// </summary>
        public bool HasCursorChanged() => m_previousCursor != m_selectedCursorTool();

        public BrushSnapperViewModel(Func<RawCoordinate, Point> argRawToScreen, Func<Point, RawCoordinate> argScreenToRaw, BrushSnapper argSnapper, Func<CursorTool> argSelectedCursorTool)
        {
            m_rawToScreen = argRawToScreen;
            m_screenToRaw = argScreenToRaw;
            m_snapper = argSnapper;
            m_selectedCursorTool = argSelectedCursorTool;
        }

        public StylusPointWithTimeStamp GetStylusPointScreen() => CreateScreenStylusPointFromRaw(m_originalRawStylusPoint);
        
        public void UpdateSnapState(StylusPointWithTimeStamp argStylusPoint, Guid argPreviousLayerGuid)
        {
            m_originalRawStylusPoint = CreateRawStylusPointFromScreen(argStylusPoint);
            // Clearing the axis here makes the next snapping batch pick a fresh direction from the
            // new anchor.
            m_snapper.ResetSnapStatus();
            m_previousLayerGuid = argPreviousLayerGuid;
            m_previousCursor = m_selectedCursorTool();
        }
        
        public void ResetSnapStatus() => m_snapper.ResetSnapStatus();

        public StylusPointWithTimeStamp CreateRawStylusPointFromScreen(StylusPointWithTimeStamp argOriginalScreenStylusPoint)
        {
            var pointScreen = argOriginalScreenStylusPoint;
            var rawPoint = m_screenToRaw(pointScreen.GetWpfPoint());
            // Only X and Y are converted; the pressure factor and timestamp are copied from the
            // screen point.
            return new StylusPointWithTimeStamp(new System.Windows.Input.StylusPoint(rawPoint.X, rawPoint.Y, pointScreen.point.PressureFactor), pointScreen.timeStamp);
        }

        public StylusPointWithTimeStamp CreateScreenStylusPointFromRaw(StylusPointWithTimeStamp argOriginalRawStylusPoint)
        {
            var pointScreen = m_rawToScreen(argOriginalRawStylusPoint.GetWpfPoint().ToRawCoordinate());
            var newPoint = new StylusPointWithTimeStamp();
            newPoint.timeStamp = argOriginalRawStylusPoint.timeStamp;
            newPoint.point = new System.Windows.Input.StylusPoint()
            {
                PressureFactor = argOriginalRawStylusPoint.point.PressureFactor,
                X = pointScreen.X,
                Y = pointScreen.Y,
            };

            return newPoint;
        }

        public StylusPointWithTimeStamp[] UpdatePointsIfSnapping(StylusPointWithTimeStamp[] argPoints)
        {
            // The snapper works in screen space, so the raw anchor is converted back before it is
            // passed in.
            return m_snapper.UpdatePointsIfSnapping(argPoints, GetStylusPointScreen());
        }

        /// <summary>
        /// Both the layer GUID recorded by the last UpdateSnapState and the cursor tool must still
        /// match.
        /// </summary>
        public bool CanSnap(Guid argOldPreviousLayerGuid)
        {
            // ignore the mouse move if the selected cursor tool changed during the snap delay
            // may happen with tab key shortcuts while snapping
            return m_previousLayerGuid == argOldPreviousLayerGuid && !HasCursorChanged();
        }

        public void UpdateOnMouseUp(StylusPointWithTimeStamp argNewPoint, Guid argActiveMaskGuid)
        {
            // Uses the axis already chosen by UpdatePointsIfSnapping; with no axis chosen the
            // point passes through unsnapped.
            var stylusPoint = m_snapper.UpdatePointIfSnapping(argNewPoint, GetStylusPointScreen().point);
            var screenStylusPoint = GetStylusPointScreen();
            // Example: anchor pressure 0.6 and an up point with pressure 0 give the up point 0.6;
            // any nonzero up pressure is kept.
            if (screenStylusPoint.point.PressureFactor != 0 && stylusPoint.point.PressureFactor == 0)
            {
                // Touchscreens will send a 0 pressure point at the end of stroke
                // Copies pressure factor of the last mouse move, if current stylus point has 0 pressure
                stylusPoint.point.PressureFactor = screenStylusPoint.point.PressureFactor;
            }

            // The snapped, pressure-corrected up point becomes the next anchor, and
            // argActiveMaskGuid is stored as the GUID that CanSnap compares with.
            UpdateSnapState(stylusPoint, argActiveMaskGuid);
        }
    }
}
