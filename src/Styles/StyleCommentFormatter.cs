/*
 * Builds the short state comment shown beside an applied style by appending localized labels, each
 * preceded by a space, in the order adjusted, overwritten, contained in variant.
 */
using GARTARO.C1.Localization;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public static class StyleCommentFormatter
    {
        public static string GenerateComment([NotNull] StyleStateInfo argStyleStateInfo, [NotNull] bool argIsStyleModified)
        {
            string comment = string.Empty;

            if (argIsStyleModified)
            {
                // E.g. a modified style outside the library gives a space, the adjusted label, a
                // space and the variant label; a style with none of the flags gives an empty
                // string.
                comment = comment + " " + I18N.STYLE_ADJUSTED;
            }
            
            // Full and partial overwrites share the single overwritten label here.
            if (argStyleStateInfo.FullyOverwritten || argStyleStateInfo.PartiallyOverwritten)
            {
                comment = comment + " " + I18N.STYLE_OVERWRITTEN;
            }
            
            if (!argStyleStateInfo.ContainedInLibrary)
            {
                comment = comment + " " + I18N.STYLE_CONTAINED_IN_VARIANT;
            }

            return comment;
        }
    }
}
