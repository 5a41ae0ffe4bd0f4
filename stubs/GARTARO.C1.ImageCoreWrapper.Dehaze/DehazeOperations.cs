// Stand-in for the image core's dehaze helpers (native image-processing core): the undefined haze
// colour and the check for it.
using GARTARO.C1.Common;

namespace GARTARO.C1.ImageCoreWrapper.Dehaze
{
    public static class DehazeOperations
    {
        /// <summary>
        /// The colour that marks "no haze colour" (auto mode, or nothing picked).
        /// </summary>
        public static readonly ColorRGB UndefinedHazeColor = new ColorRGB(-1f, -1f, -1f);

        /// <summary>
        /// A haze colour is defined when none of its channels is negative.
        /// </summary>
        public static bool IsHazeColorDefined(ColorRGB argColor)
        {
            return argColor.R >= 0f && argColor.G >= 0f && argColor.B >= 0f;
        }
    }
}
