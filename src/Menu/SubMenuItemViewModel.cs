using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A menu entry that opens a submenu. The given entries are enumerated once, when SubItems is
    /// first read.
    /// </summary>
    public class SubMenuItemViewModel : NamedMenuItemViewModel
    {
        private readonly IEnumerable<IMenuItemViewModel> m_subItemsSource;
        private IReadOnlyList<IMenuItemViewModel>? m_subItems;

        public SubMenuItemViewModel(string argDisplayName, IEnumerable<IMenuItemViewModel> argSubItems, bool argIsEnabled)
            : base(argDisplayName, argIsEnabled)
        {
            m_subItemsSource = argSubItems;
        }

        public IReadOnlyList<IMenuItemViewModel> SubItems => m_subItems ??= m_subItemsSource.ToList();
    }
}
