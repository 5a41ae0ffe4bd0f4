using GARTARO.C1.Common;
using GARTARO.C1.ImageCoreWrapper.Dehaze;

namespace GARTARO.C1.Core.Dehaze
{
    /// <summary>
    /// The dehaze properties of a variant or a local adjustment layer.
    /// </summary>
    public static class DehazePropertiesProvider
    {
        /// <summary>
        /// The haze colour chosen by the user; undefined in auto mode.
        /// </summary>
        public const string DehazeColorPropertyName = "DehazeColor";

        /// <summary>
        /// The haze colour the image core calculated.
        /// </summary>
        public const string CalculatedDehazeColorPropertyName = "CalculatedDehazeColor";

        /// <summary>
        /// True when <paramref name="argModel"/> holds a defined colour under <paramref name="argPropertyName"/>.
        /// </summary>
        public static bool TryGetValidDehazeColor(ICoreVariant argModel, string argPropertyName, out ColorRGB argColor)
        {
            return argModel.TryGetValue(argPropertyName, out argColor) && DehazeOperations.IsHazeColorDefined(argColor);
        }

        /// <summary>
        /// The colour auto mode uses: the one the image core calculated for the variant.
        /// </summary>
        public static ColorRGB GetVariantAutoDehazeColor(ICoreVariant argVariant)
        {
            return argVariant.CalculatedDehazeColor;
        }
    }
}
