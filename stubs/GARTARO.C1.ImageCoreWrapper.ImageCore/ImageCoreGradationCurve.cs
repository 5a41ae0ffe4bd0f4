// Stand-in for the image core's gradation curve (native image-processing core): evaluates a curve
// through its points by straight segments, where the core fits a smooth curve.
using System;
using System.Drawing;
using System.Linq;

namespace GARTARO.C1.ImageCoreWrapper.ImageCore
{
    public sealed class ImageCoreGradationCurve : IDisposable
    {
        private readonly PointF[] m_points;

        public ImageCoreGradationCurve(PointF[] argPoints)
        {
            m_points = argPoints.OrderBy(p => p.X).ToArray();
        }

        /// <summary>
        /// The curve's output at <paramref name="argX"/>; beyond the end points it stays at their value.
        /// </summary>
        public float GetValue(float argX)
        {
            if (argX <= m_points[0].X) return m_points[0].Y;
            for (int i = 1; i < m_points.Length; i++)
            {
                PointF from = m_points[i - 1];
                PointF to = m_points[i];
                if (argX <= to.X)
                {
                    return from.Y + (to.Y - from.Y) * (argX - from.X) / (to.X - from.X);
                }
            }
            return m_points[m_points.Length - 1].Y;
        }

        public void Dispose()
        {
        }
    }
}
