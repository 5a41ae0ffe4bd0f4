using System.Collections.Generic;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// Base of the styles.
    /// </summary>
    public abstract class StyleBase
    {
        /// <summary>
        /// Keys a style stores about itself rather than as adjustments; they are never listed as
        /// settings.
        /// </summary>
        public static readonly IEnumerable<string> SpecialStyleProperties = new[] { nameof(IStyle.UUID), nameof(IStyle.StyleName) };
    }
}
