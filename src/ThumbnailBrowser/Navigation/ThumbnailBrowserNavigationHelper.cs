using System;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation
{
    public static class ThumbnailBrowserNavigationHelper
    {
        /// <summary>
        /// Left and right step by one variant, up and down by the step count the provider gives
        /// (the number of columns).
        /// </summary>
        public static int DirectionToStepCount(Direction argDirection, Func<int> argStepCountProvider)
        {
            switch (argDirection)
            {
                case Direction.Left:
                    return -1;
                case Direction.Right:
                    return 1;
                case Direction.Up:
                    return -argStepCountProvider();
                default:
                    return argStepCountProvider();
            }
        }
    }
}
