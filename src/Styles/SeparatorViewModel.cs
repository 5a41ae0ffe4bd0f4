/*
 * Menu item standing in for a separator: empty name, no children, not built in, and a fresh empty
 * child list on each access.
 */
using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Styles
{
    public class SeparatorViewModel : IStyleMenuItem
    {
        public string DisplayName => "";
        public bool HasChildren => false;
        public bool IsBuiltIn => false;
        public IEnumerable<IStyleMenuItem> Children => new List<IStyleMenuItem>();
    }
}
