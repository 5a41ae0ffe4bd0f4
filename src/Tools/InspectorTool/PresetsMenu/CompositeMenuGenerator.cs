/*
 * Concatenates the menu entries of several generators into one flat list, in the order the
 * generators were given. Each Generate call asks every generator again.
 */
using GARTARO.C1.ViewModels.Menu;
using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu
{
    /// <summary>
    /// Emits the entries of several generators one after the other.
    /// </summary>
    public class CompositeMenuGenerator : IMenuGenerator
    {
        private readonly IEnumerable<IMenuGenerator> m_generators;

        public CompositeMenuGenerator(IEnumerable<IMenuGenerator> argGenerators)
        {
            m_generators = argGenerators;
        }

        public CompositeMenuGenerator(params IMenuGenerator[] argGenerators)
            : this((IEnumerable<IMenuGenerator>)argGenerators)
        {
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            // ToList runs all generators immediately, so the caller gets a snapshot; with no
            // generators the list is empty.
            return m_generators.SelectMany(g => g.Generate()).ToList();
        }
    }
}
