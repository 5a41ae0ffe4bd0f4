/*
 * Adds a point to a gradation curve at a picked luminance, taking its Y from the current curve so
 * the new point lies on it. The target is the active local-adjustment layer unless local
 * adjustments are ignored, and picks are dropped when the curve is full, outside its end points or
 * too close to an existing point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GARTARO.C1.Core;
using GARTARO.C1.ImageCoreWrapper.ImageCore;

namespace GARTARO.C1.ViewModels.Viewer.Layers.Picker
{
    /// <summary>
    /// View model to add curve points when user picks points on an image for setting curve points by picking points
    /// </summary>
    public class CurvePickerViewModel
    {
        public static PointF DefaultStartPoint = new(0, 0);
        public static PointF DefaultEndPoint = new(1, 1);
        /// <summary>
        /// Picks within 0.02 of an existing X are dropped, e.g. 0.51 next to a point at 0.5.
        /// </summary>
        private const float c_minimumDistanceToExistingPoints = 2.0e-2F;

        public void PickCurvePoint(ICoreVariant argVariant, float argSampleLuminance, bool argIgnoreLocalAdjustments,
            bool argUseLuma)
        {
            var model = argIgnoreLocalAdjustments ? argVariant :
                argVariant.LocalAdjustmentsLayers.ActiveLayer ?? argVariant;
            if (model is null) return;
            var curvePropertyKey = argUseLuma ? "GradationCurveY" : "GradationCurve";
            var curve = model.GetValue<PointF[]>(curvePropertyKey);
            // A missing or one-point curve is treated as the line from (0,0) to (1,1).
            if (curve is not { Length: >= 2 })
            {
                curve = new[]
                {
                    DefaultStartPoint,
                    DefaultEndPoint
                };
            }

            if (curve.Length >= 18) return;
            // The pick must lie strictly between the first and last X; on the default curve, 0 and
            // 1 themselves are rejected.
            if (!(argSampleLuminance > curve[0].X && argSampleLuminance < curve[^1].X)) return;
            if (Array.Exists(curve, o => Math.Abs(o.X - argSampleLuminance) < c_minimumDistanceToExistingPoints)) return;
            
            using var imageCoreGradationCurve = new ImageCoreGradationCurve(curve);
            var x = argSampleLuminance;
            var y = imageCoreGradationCurve.GetValue(x);
            var result = new List<PointF>(curve) {new(x, y)};
            // Re-sorted by X because the new point is appended at the end.
            model.SetValue(curvePropertyKey, result.OrderBy(static p => p.X).ToArray());
        }
    }
}
