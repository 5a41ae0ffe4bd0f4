using System.Windows;
using System.Windows.Input;

namespace GARTARO.C1.Framework.Input
{
    /// <summary>
    /// A stylus or mouse point with the time stamp of the input event that brought it.
    /// </summary>
    public struct StylusPointWithTimeStamp
    {
        public StylusPoint point;
        public int timeStamp;

        public StylusPointWithTimeStamp(StylusPoint argPoint, int argTimeStamp)
        {
            point = argPoint;
            timeStamp = argTimeStamp;
        }

        public Point GetWpfPoint()
        {
            return new Point(point.X, point.Y);
        }
    }
}
