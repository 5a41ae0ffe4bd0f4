/*
 * Returns the collection it was given on every Generate call, without copying it. The single-item
 * constructor wraps one entry in a one-element array.
 */
using GARTARO.C1.ViewModels.Menu;
using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu
{
    /// <summary>
    /// Hands out entries built beforehand.
    /// </summary>
    public class SimpleMenuGenerator : IMenuGenerator
    {
        private readonly IEnumerable<IMenuItemViewModel> m_items;

        public SimpleMenuGenerator(IEnumerable<IMenuItemViewModel> argItems)
        {
            m_items = argItems;
        }

        public SimpleMenuGenerator(IMenuItemViewModel argItem)
            : this(new[] { argItem })
        {
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            return m_items;
        }
    }
}
