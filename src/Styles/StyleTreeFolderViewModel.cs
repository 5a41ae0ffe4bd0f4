/*
 * Tree node that wraps a StyleFolderViewModel. It copies the folder's name, toggles expansion on
 * each left mouse press and offers a Delete context entry for folders that are not built in. The
 * constructor leaves Children empty; HasChildren and the style-menu view of the children both read
 * this collection, not the wrapped folder's styles.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public class StyleTreeFolderViewModel : ViewModelBase, IStyleTreeMenuItem
    {
        private bool m_expanded = false;
        private string m_displayName;

        [NotNull]
        public ObservableCollection<IStyleTreeMenuItem> Children { get; } = new ObservableCollection<IStyleTreeMenuItem>();

        /// <summary>
        /// The initializer runs before the constructor body, so GenerateStyleFolderContextMenuItems
        /// can add to this collection; for built-in folders it becomes null, and readers must allow
        /// for that.
        /// </summary>
        public ObservableCollection<IMenuItemViewModel> ContextMenuItems { get; set; } = new ObservableCollection<IMenuItemViewModel>();

        public StyleTreeFolderViewModel(StyleFolderViewModel argStyleFolderView)
        {
            StyleFolderViewModel = argStyleFolderView;
            DisplayName = argStyleFolderView.DisplayName;
            PreviewMouseLeftButtonDownCommand = new SimpleCommand(this.PreviewMouseLeftButtonDown);
            GenerateStyleFolderContextMenuItems();
        }

        public ICommand PreviewMouseLeftButtonDownCommand { get; private set; }
        
        private void PreviewMouseLeftButtonDown(object argObj)
        {
            Expanded = !Expanded;
        }

        /// <summary>
        /// Disposes each child but leaves the collection itself unchanged.
        /// </summary>
        public void Dispose()
        {
            foreach (var child in Children)
            {
                child.Dispose();
            }
        }
        
        public bool HasChildren => this.Children.Count != 0;

        public bool IsBuiltIn => this.StyleFolderViewModel.IsBuiltIn;

        public bool Expanded
        {
            get => m_expanded;
            set => this.NotifyIfValueChanged(value, ref m_expanded);
        }

        public string DisplayName
        {
            get => m_displayName;
            set => this.NotifyIfValueChanged(value, ref m_displayName);
        }

        System.Collections.Generic.IEnumerable<IStyleMenuItem> IStyleMenuItem.Children => this.Children;

        [NotNull]
        public StyleFolderViewModel StyleFolderViewModel { get; }

        private void GenerateStyleFolderContextMenuItems()
        {
            if (!StyleFolderViewModel.IsBuiltIn)
            {
                ContextMenuItems.Add(new CommandMenuItemViewModel(I18N.DELETE, this.DeleteStylesFolder));   
            }
            else
            {
                ContextMenuItems = null;
            }
        }
        
        private void DeleteStylesFolder()
        {
            // Passes the folder view model itself as the command parameter; nothing happens when
            // the folder has no delete command.
            StyleFolderViewModel.DeleteStylesFolder?.Execute(StyleFolderViewModel);
        }
    }
}
