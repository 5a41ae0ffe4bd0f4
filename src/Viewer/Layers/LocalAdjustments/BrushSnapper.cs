/*
 * Constrains a brush stroke to a horizontal or vertical line through a fixed origin point while a
 * snap key is held, reading the key state from the delegate given at construction. The first batch
 * seen with the key down picks the axis from the first point that differs from the origin and
 * keeps it in m_snapStatus. Later batches, and single points passed to UpdatePointIfSnapping,
 * reuse that axis until ResetSnapStatus clears it. Snapping copies the origin's Y for a horizontal
 * stroke or its X for a vertical one.
 */
using GARTARO.C1.Framework.Input;
using System;
using System.Linq;
using System.Windows.Input;

namespace GARTARO.C1.ViewModels.Viewer.Layers.LocalAdjustments
{
    public class BrushSnapper
    {
        private enum SnapStatus
        {
            None,
            Horizontal,
            Vertical,
        }

        private readonly Func<bool> m_isSnapKeyDown;
        /// <summary>
        /// None until a snapping batch picks an axis; only ResetSnapStatus sets it back to None.
        /// </summary>
        private SnapStatus m_snapStatus;

        public BrushSnapper(Func<bool> argGetIsSnapKeyDown)
        {
            m_isSnapKeyDown = argGetIsSnapKeyDown;
        }

        public StylusPointWithTimeStamp[] UpdatePointsIfSnapping(StylusPointWithTimeStamp[] argPoints, StylusPointWithTimeStamp argOriginalStylusPoint)
        {
            if (argPoints.Length == 0)
            {
                return argPoints;
            }
            
            // With the key up, the batch passes through unchanged and no axis is chosen.
            if (!m_isSnapKeyDown ())
            {
                return argPoints;
            }

            var origPointLocalCopy = argOriginalStylusPoint;
            if (m_snapStatus == SnapStatus.None)
            {
                var stylusPoint = argPoints[0].point;
                // A point equal to the origin gives no direction, so the second point is used
                // instead; a lone such point yields an empty batch.
                if (stylusPoint == origPointLocalCopy.point)
                {
                    if (argPoints.Length == 1)
                    {
                        return Array.Empty<StylusPointWithTimeStamp>();
                    }

                    stylusPoint = argPoints[1].point;
                }

                var dx = Math.Abs(origPointLocalCopy.point.X - stylusPoint.X);
                var dy = Math.Abs(origPointLocalCopy.point.Y - stylusPoint.Y);
                // Example: origin (10,10) and point (15,12) give dx 5 and dy 2, so Horizontal, and
                // every point gets Y 10; a tie picks Vertical.
                m_snapStatus = dx > dy ? SnapStatus.Horizontal : SnapStatus.Vertical;
            }

            argPoints = argPoints.Select(x => SnapPointToDirection(m_snapStatus, x, origPointLocalCopy.point)).ToArray();
            return argPoints;
        }

        private static StylusPointWithTimeStamp SnapPointToDirection(SnapStatus argDirection, StylusPointWithTimeStamp argP, StylusPoint argOriginalStylusPoint)
        {
            if (argDirection == SnapStatus.Horizontal)
            {
                argP.point.Y = argOriginalStylusPoint.Y;
            }
            else
            {
                argP.point.X = argOriginalStylusPoint.X;
            }

            return argP;
        }

        /// <summary>
        /// Does not read the snap key; it only applies an axis that is already chosen and returns
        /// the point unchanged while the status is None.
        /// </summary>
        public StylusPointWithTimeStamp UpdatePointIfSnapping(StylusPointWithTimeStamp argNewPoint, StylusPoint argOriginalStylusPoint)
        {
            var newPoint = argNewPoint;

            if (m_snapStatus != SnapStatus.None)
            {
                newPoint = SnapPointToDirection(m_snapStatus, newPoint, argOriginalStylusPoint);
            }

            return newPoint;
        }

        public void ResetSnapStatus()
        {
            if (m_snapStatus != SnapStatus.None)
            {
                m_snapStatus = SnapStatus.None;
            }
        }
    }
}
