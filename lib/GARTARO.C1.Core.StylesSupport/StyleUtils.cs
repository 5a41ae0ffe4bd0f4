using System.Linq;

namespace GARTARO.C1.Core.StylesSupport
{
    public static class StyleUtils
    {
        /// <summary>
        /// A style can be applied to a layer when it holds at least one adjustment, that is a set key
        /// other than the special style properties.
        /// </summary>
        public static bool IsStyleApplicableToLayer(this IStyle argStyle)
        {
            return argStyle.GetSetKeys().Except(StyleBase.SpecialStyleProperties).Any();
        }
    }
}
