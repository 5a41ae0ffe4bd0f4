/*
 * Builds the context menu for a compare-variant thumbnail. Each Generate call asks the provider
 * for the current compare commands and returns a fresh list holding SetCompare and then
 * ClearCompare, in that order.
 */
using System;
using System.Collections.Generic;
using GARTARO.C1.ViewModels.Commands;
using GARTARO.C1.ViewModels.Menu;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.MenuGenerators
{
    public class CompareVariantMenuGenerator : IMenuGenerator
    {
        private readonly Func<ICompareVariantCommands> m_commandsProvider;

        public CompareVariantMenuGenerator(Func<ICompareVariantCommands> argCommandsProvider)
        {
            m_commandsProvider = argCommandsProvider;
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            // The commands are fetched when the menu is generated, not when this generator is
            // constructed.
            var compareVariantCommands = m_commandsProvider.Invoke();
            return new List<IMenuItemViewModel>
            {
                new ShortcutMenuItemViewModel(compareVariantCommands.SetCompare),
                new ShortcutMenuItemViewModel(compareVariantCommands.ClearCompare)
            };
        }
    }
}
