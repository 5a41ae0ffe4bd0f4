// Stand-in for the image core's ICC colour transform, which is not here: no transform is made.
using GARTARO.C1.Common.OpenCore;

namespace GARTARO.C1.Common.ColorProfiles
{
    /// <summary>
    /// Transforms colours between ICC profiles.
    /// </summary>
    public static class ColorTransformHelper
    {
        /// <summary>
        /// Transforms a colour through a chain of profiles, starting with the colour's own profile.
        /// Returns null when no transform can be made, which is always the case without the image core.
        /// </summary>
        public static MultiColor? TransformColor(MultiColor argInputColor, RenderingIntentEnum argRenderingIntent,
            params string[] argProfileChain)
        {
            return null;
        }
    }
}
