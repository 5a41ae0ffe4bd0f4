/*
 * Builds the library menu of styles and presets from one snapshot of all entries, grouped by their
 * Origin value. Generate produces two sections, styles (custom, then built-in) and presets
 * (built-in, then custom). Each section is wrapped in a SimpleMenuGenerator and combined through
 * MenuBuilder. Every group is turned into a tree by the shared NodeTreeBuilder. ConvertToMenuItem
 * then maps that tree recursively to submenus and to leaf items made by the injected creator. A
 * group with no entries contributes no submenu.
 */
using GARTARO.C1.Core;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Nodes;
using GARTARO.ResharperAnnotations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu
{
	public class LibraryStylePresetsMenu : IMenuGenerator
	{
        [NotNull] private readonly Func<IEnumerable<IStyle>> m_getAllStylePresets;
        [NotNull] private readonly Func<StyleNode<IStyle>, IMenuItemViewModel> m_presetMenuItemCreator;
        [NotNull] private readonly NodeTreeBuilder m_treeBuilder;

		/// <summary>
		/// Root value handed to the tree builder; it is static, so every instance uses the same
		/// one.
		/// </summary>
		private static string s_root = string.Empty;

        public LibraryStylePresetsMenu(
            [NotNull] Func<IEnumerable<IStyle>> argGetAllStylePresets,
            [NotNull] Func<StyleNode<IStyle>, IMenuItemViewModel> argPresetMenuItemCreator)
        {
            m_getAllStylePresets = argGetAllStylePresets;
            m_presetMenuItemCreator = argPresetMenuItemCreator;
            m_treeBuilder = new NodeTreeBuilder(s_root);
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            // One snapshot feeds every origin filter, so all groups are cut from the same list.
            var allStylePresets = m_getAllStylePresets().ToArray();
            MenuBuilder menuBuilder = new MenuBuilder();
            // CreateUserStyleMenus and CreateBuiltinStyleMenus are iterators, so their filtering
            // and tree building run only when this sequence is enumerated.
            IEnumerable<IMenuItemViewModel> styles = Enumerable.Concat(
                CreateUserStyleMenus(allStylePresets),
                CreateBuiltinStyleMenus(allStylePresets));
            menuBuilder.Add(new SimpleMenuGenerator(styles));

            IEnumerable<IMenuItemViewModel> presets = CreatePresetMenus(allStylePresets);
            menuBuilder.Add(new SimpleMenuGenerator(presets));
            return menuBuilder.Generate();
        }

        private IEnumerable<IMenuItemViewModel> CreateUserStyleMenus(IStyle[] argAllStylePresets)
        {
            // Entries from either of these two origins share the custom styles submenu.
            var userPresets = argAllStylePresets.Where(s => s.Origin == StyleOrigins.CreatedInP1C1 || s.Origin == StyleOrigins.OpenIDCloud);
            var menuItems = CreateMenuItems(userPresets);
            if (menuItems.Any())
            {
                yield return new SubMenuItemViewModel(
                    Localize.CUSTOM_STYLES,
                    menuItems,
                    true);
            }
        }

        private IEnumerable<IMenuItemViewModel> CreateBuiltinStyleMenus(IStyle[] argAllStylePresets)
        {
            var builtinStyles = argAllStylePresets.Where(s => s.Origin == StyleOrigins.InstalledToStyleLib);
            // ToList fixes the converted items, so Any and the submenu see the same list.
            var builtInMenuItems = CreateMenuItems(builtinStyles).ToList();

            // Entries installed to the style library are nested one level deeper under a literal,
            // non-localized title. When there are none, an empty generator still fills the first
            // slot of the composite below.
            var installedStylesGenerator = builtInMenuItems.Any()
                ? new SimpleMenuGenerator(
                    new SubMenuItemViewModel(
                        "Cultural Heritage",
                        builtInMenuItems,
                        true))
                : new SimpleMenuGenerator(Array.Empty<IMenuItemViewModel>());

            // InBuild entries come directly after that nested submenu, not inside a submenu of
            // their own.
            var defaultPresets = argAllStylePresets.Where(s => s.Origin == StyleOrigins.InBuild);
            var defaultMenuItems = CreateMenuItems(defaultPresets).ToList();

            var generator = new CompositeMenuGenerator(
                installedStylesGenerator,
                new SimpleMenuGenerator(defaultMenuItems));

            var generatedItems = generator.Generate();
            // The built-in styles submenu appears only if the installed or the InBuild entries
            // produced items.
            if (generatedItems.Any())
            {
                yield return new SubMenuItemViewModel(
                    I18N.STYLE_BUILT_IN_STYLES,
                    generatedItems,
                    true);
            }
        }

        /// <summary>
        /// Built-in presets are yielded before custom presets, and a submenu is skipped when its
        /// origin has no entries.
        /// </summary>
        private IEnumerable<IMenuItemViewModel> CreatePresetMenus(IStyle[] argAllStylePresets)
        {
            var builtinPresets = argAllStylePresets.Where(s => s.Origin == StyleOrigins.InstalledToPresetLib);
            IList<IMenuItemViewModel> builtinMenuItems = CreateMenuItems(builtinPresets);
            if (builtinMenuItems.Any())
            {
                yield return new SubMenuItemViewModel(
                    I18N.STYLE_BUILT_IN_PRESETS,
                    builtinMenuItems,
                    true);
            }

            var userPresets = argAllStylePresets.Where(s => s.Origin == StyleOrigins.CreatedPreset);
            IList<IMenuItemViewModel> userMenuItems = CreateMenuItems(userPresets);
            if (userMenuItems.Any())
            {
                yield return new SubMenuItemViewModel(
                    Localize.CUSTOM_PRESETS,
                    userMenuItems,
                    true);
            }
        }

        private IList<IMenuItemViewModel> CreateMenuItems([NotNull] IEnumerable<IStyle> argPresets)
        {
            // Only the tree's top-level nodes become items here; ConvertToMenuItem handles the
            // deeper levels.
            return m_treeBuilder.BuildTree(argPresets)
                .Select(ConvertToMenuItem)
                .ToList();
        }

        /// <summary>
        /// Leaves go to the injected creator, and any other node is treated as a ParentStyleNode
        /// whose children are converted recursively. The children use a deferred Select, so they
        /// are converted each time that sequence is enumerated.
        /// </summary>
        private IMenuItemViewModel ConvertToMenuItem([NotNull] IStyleNode argNode)
        {
            if (argNode is StyleNode<IStyle> leaf)
            {
                return m_presetMenuItemCreator(leaf);
            }

            var parent = argNode as ParentStyleNode;
            IEnumerable<IMenuItemViewModel> subItems = parent.Children.Select(ConvertToMenuItem);
            return new SubMenuItemViewModel(parent.DisplayName, subItems, true);
        }
	}
}
