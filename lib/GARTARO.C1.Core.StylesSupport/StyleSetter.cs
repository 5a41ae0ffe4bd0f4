using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.Core.StylesSupport
{
    /// <summary>
    /// Sets styles on variants.
    /// </summary>
    public static class StyleSetter
    {
        /// <summary>
        /// What a style menu entry does with its style.
        /// </summary>
        public enum SetAction
        {
            Apply,
            Remove
        }

        /// <summary>
        /// Removes from the variant's applied styles (oldest first) every style that is no longer in
        /// effect: each of its settings is set again by a style applied after it.
        /// </summary>
        public static void RemoveStylesNotInEffect(IVariant argVariant)
        {
            var appliedStyles = argVariant.AppliedStyles;
            var keysSetByNewer = new HashSet<string>();
            for (int i = appliedStyles.Count - 1; i >= 0; i--)
            {
                var keys = appliedStyles[i].GetSetKeys().Except(StyleBase.SpecialStyleProperties).ToList();
                if (keys.All(keysSetByNewer.Contains))
                {
                    appliedStyles.RemoveAt(i);
                    continue;
                }

                keysSetByNewer.UnionWith(keys);
            }
        }
    }
}
