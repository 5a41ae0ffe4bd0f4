/*
 * Turns a preset directory tree into menu entries by recursion. Every subdirectory becomes a
 * submenu holding the entries of its own contents, followed by one entry per preset made by the
 * supplied factory. The root is fetched through the delegate on each Generate call, so the menu
 * follows the current tree.
 */
using GARTARO.C1.Core.Presets;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.ResharperAnnotations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu
{
    /// <summary>
    /// Lists the presets of a folder tree: each subfolder as a submenu, then the folder's own
    /// presets. The root folder itself is not shown.
    /// </summary>
    public class PresetsListMenuGenerator<TPreset> : IMenuGenerator where TPreset : PresetBase
    {
        [NotNull] private readonly Func<PresetDirectory<TPreset>> m_getRoot;
        [NotNull] private readonly Func<TPreset, IMenuItemViewModel> m_createPresetMenuItem;

        public PresetsListMenuGenerator(
            [NotNull] Func<PresetDirectory<TPreset>> argGetRoot,
            [NotNull] Func<TPreset, IMenuItemViewModel> argCreatePresetMenuItem)
        {
            m_getRoot = argGetRoot;
            m_createPresetMenuItem = argCreatePresetMenuItem;
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            return CreateMenuItems(m_getRoot());
        }

        private List<IMenuItemViewModel> CreateMenuItems([NotNull] PresetDirectory<TPreset> argDir)
        {
            // Subdirectories are built depth-first before this directory's presets are appended,
            // so at every level submenus come before presets.
            List<IMenuItemViewModel> items = argDir.SubDirs
                .Select(d => (IMenuItemViewModel)new SubMenuItemViewModel(d.DirName, CreateMenuItems(d), true))
                .ToList();
            items.AddRange(argDir.Presets.Select(m_createPresetMenuItem));
            return items;
        }
    }
}
