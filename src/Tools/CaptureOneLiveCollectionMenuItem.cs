/*
 * Defines a collection menu item that also records what kind of live entry it is. The kind
 * defaults to Collection and can be set only through the constructor; everything else comes from
 * the base menu item.
 */
using GARTARO.C1.Localization;
using static GARTARO.C1.ViewModels.Tools.CaptureOneLiveCollectionMenuItem;

namespace GARTARO.C1.ViewModels.Tools
{
    public class CaptureOneLiveCollectionMenuItem : CollectionMenuItem
    {
        /// <summary>
        /// Set once by the constructor; the initializer only matters if the constructor were
        /// bypassed.
        /// </summary>
        public CaptureOneLiveCollectionMenuItem.MenuItemType LiveMenuItemType { get; private set; } = MenuItemType.Collection;

        public CaptureOneLiveCollectionMenuItem(string argName, Core.ModelEntities.ICollection argCollection, CaptureOneLiveCollectionMenuItem.MenuItemType argMenuItemType = MenuItemType.Collection) : base(argName, argCollection)
        {
            LiveMenuItemType = argMenuItemType;
        }

        public enum MenuItemType
        {
            /// <summary>
            /// Collection is explicitly 0, so it is also the enum's default value; Albums and
            /// Favorites follow as 1 and 2.
            /// </summary>
            Collection = 0,
            Albums,
            Favorites
        }
    }
}
