/*
 * Collects generators in the order Add is called, and on each Generate combines them through a
 * CompositeMenuGenerator built over that list.
 */
using GARTARO.C1.ViewModels.Menu;
using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu
{
    public class MenuBuilder : IMenuGenerator
    {
        private List<IMenuGenerator> m_generators = new List<IMenuGenerator>();

        public void Add(IMenuGenerator argGenerator)
        {
            m_generators.Add(argGenerator);
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            return new CompositeMenuGenerator(m_generators).Generate();
        }
    }
}
