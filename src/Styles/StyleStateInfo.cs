/*
 * Read-only record of a style's state: whether it is in the library, whether it is fully
 * overwritten, and which settings are active or overwritten.
 */
using System.Collections.Generic;
using System.Linq;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public class StyleStateInfo
    {
        public StyleStateInfo(
            bool argContainedInLibrary,
            bool argFullyOverwritten,
            [NotNull] IEnumerable<string> argActiveSettings,
            [NotNull] IEnumerable<string> argOverwrittenSettings)
        {
            this.ContainedInLibrary = argContainedInLibrary;
            this.FullyOverwritten = argFullyOverwritten;
            this.ActiveSettings = argActiveSettings;
            this.OverwrittenSettings = argOverwrittenSettings;
        }

        [NotNull]
        public static StyleStateInfo Default()
        {
            // The default is outside the library with nothing overwritten, so
            // StyleCommentFormatter still adds the contained-in-variant label for it.
            return new StyleStateInfo(false, false, new string[0], new string[0]);
        }

        /// <summary>
        /// Computed on each access from the overwritten list, so it is true whenever any setting is
        /// overwritten, whatever FullyOverwritten says.
        /// </summary>
        public bool PartiallyOverwritten => OverwrittenSettings.Any();

        public bool FullyOverwritten { get; }

        public bool ContainedInLibrary { get; }

        [NotNull]
        public IEnumerable<string> OverwrittenSettings { get; }

        [NotNull]
        public IEnumerable<string> ActiveSettings { get; }
    }
}
