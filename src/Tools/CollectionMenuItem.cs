/*
 * Holds a display name, the collection it opens, and nested child items. The children list starts
 * empty and is filled by CollectionMenuHelper's recursion.
 */
using System.Collections.Generic;
using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.ViewModels.Tools
{
    public class CollectionMenuItem
    {
        public string? Name { get; private set; }
        public ICollection? Collection { get; private set; }
        public List<CollectionMenuItem> CollectionMenuItemChildren { get; private set; } = null!;

        public CollectionMenuItem(string argName, ICollection argCollection)
        {
            Name = argName;
            Collection = argCollection;
            CollectionMenuItemChildren = new List<CollectionMenuItem>();
        }
    }
}
