/*
 * Puts a headline entry before another generator's items, and returns nothing when that generator
 * has none, so an empty section never shows a lone headline.
 */
using GARTARO.C1.ViewModels.Menu;
using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu
{
    public class HeadlineMenuGenerator : IMenuGenerator
    {
        private readonly string m_headline;
        private readonly IMenuGenerator m_generator;

        public HeadlineMenuGenerator(string argHeadline, IMenuGenerator argGenerator)
        {
            m_headline = argHeadline;
            m_generator = argGenerator;
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            // Materialized so the inner generator runs once for both the emptiness check and the
            // result.
            IMenuItemViewModel[] items = m_generator.Generate().ToArray();
            if (items.Length == 0)
            {
                return Enumerable.Empty<IMenuItemViewModel>();
            }
            
            return items.Prepend(new NamedMenuItemViewModel(m_headline, false));
        }
    }
}
