/*
 * Builds the context menu for a pinned compare thumbnail. Each Generate call fetches the current
 * compare commands from the provider and returns a new one-item list that offers only
 * ClearCompare.
 */
using System;
using System.Collections.Generic;
using GARTARO.C1.ViewModels.Commands;
using GARTARO.C1.ViewModels.Menu;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.MenuGenerators
{
    public class ComparePinMenuGenerator : IMenuGenerator
    {
        private readonly Func<ICompareVariantCommands> m_commandsProvider;

        public ComparePinMenuGenerator(Func<ICompareVariantCommands> argCommandsProvider)
        {
            m_commandsProvider = argCommandsProvider;
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            // The provider runs on every call, so the menu uses whichever commands object is
            // current when the menu is built.
            var compareVariantCommands = m_commandsProvider.Invoke();
            return new List<IMenuItemViewModel>
            {
                new ShortcutMenuItemViewModel(compareVariantCommands.ClearCompare)
            };
        }
    }
}
