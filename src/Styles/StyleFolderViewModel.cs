/*
 * Folder in the style menu that groups child items under a name and may carry a command that
 * deletes the folder. It counts as built in only when it has children and its first child is built
 * in, so an empty folder is never built in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public class StyleFolderViewModel : ViewModelBase, IStyleMenuItem
    {
        public StyleFolderViewModel([NotNull] string argDisplayName, [NotNull] IEnumerable<IStyleMenuItem> argStyles, [CanBeNull] ICommand argDeleteStylesFolder = null)
        {
            Styles = argStyles;
            DisplayName = argDisplayName;
            DeleteStylesFolder = argDeleteStylesFolder;
            IsBuiltIn = HasChildren && Styles.First().IsBuiltIn;
        }

        [NotNull]
        public string DisplayName { get; }

        [NotNull]
        public IEnumerable<IStyleMenuItem> Styles { get; }
        
        public bool HasChildren => Styles.Any();

        public bool IsBuiltIn { get; set; }
        
        public IEnumerable<IStyleMenuItem> Children => Styles;

        [CanBeNull]
        public ICommand DeleteStylesFolder { get; }
    }
}
