/*
 * Builds the preset management menu: a save command, followed by a delete submenu that mirrors the
 * user preset directory tree whenever there is anything to show. Generate reads the root directory
 * and the save-enabled flag afresh on each call. GetToolStripItemsForAllPresets walks the
 * directories recursively, turning each directory into a submenu and each preset into an item from
 * the injected factory. The factory receives the delete callback as the item's action.
 */
using GARTARO.C1.Core.Presets;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.ResharperAnnotations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu
{
    public class PresetsBaseManagementMenuGenerator<T> : IMenuGenerator where T : PresetBase
    {
        [NotNull] private readonly Func<PresetDirectory<T>> m_getUserPresetsRoot;
        [NotNull] private readonly Action<T> m_deletePreset;
        /// <summary>
        /// Runs when the save command is chosen; m_isAddEnabled is sampled once per Generate to set
        /// its enabled state.
        /// </summary>
        [NotNull] private readonly Action m_addClickAction;
        [NotNull] private readonly Func<bool> m_isAddEnabled;
        [NotNull] private readonly Func<T, Action<T>, IMenuItemViewModel> m_createPresetMenuItem;
        
        public PresetsBaseManagementMenuGenerator(
            [NotNull] Func<PresetDirectory<T>> argGetUserPresetsRoot,
            [NotNull] Action<T> argDeletePreset,
            [NotNull] Action argAddClickAction,
            [NotNull] Func<bool> argIsAddEnabled,
            Func<T, Action<T>, IMenuItemViewModel> argCreatePresetMenuItem)
        {
            m_getUserPresetsRoot = argGetUserPresetsRoot;
            m_deletePreset = argDeletePreset;
            m_addClickAction = argAddClickAction;
            m_isAddEnabled = argIsAddEnabled;
            m_createPresetMenuItem = argCreatePresetMenuItem;
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            List<IMenuItemViewModel> items = new List<IMenuItemViewModel>();
            var saveButton = new CommandMenuItemViewModel(Localize.CUSTOM_PRESETS_SAVE,
                m_addClickAction, m_isAddEnabled());
            items.Add(saveButton);

            // The root itself becomes a submenu whose title is dropped, and only its children are
            // reused under the delete title.
            SubMenuItemViewModel removeMenuItem = GetToolStripItemsForAllPresets(m_getUserPresetsRoot(),
                p => m_createPresetMenuItem(p, x =>
                {
                    m_deletePreset(x);
                }));
            // Empty subdirectories still yield submenus, so a root holding only empty folders
            // still shows the delete menu. A root with no folders and no presets shows just the
            // save command.
            if (removeMenuItem.SubItems.Count > 0)
            {
                var deleteMenu = new SubMenuItemViewModel(Localize.CUSTOM_PRESETS_DELETE, removeMenuItem.SubItems, true);
                items.Add(deleteMenu);
            }
            
            return items;
        }

        /// <summary>
        /// Within each directory, subdirectory submenus come before presets: for a root with folder
        /// A holding p1 and a preset p2, the result is [A: [p1], p2].
        /// </summary>
        [NotNull]
        private static SubMenuItemViewModel GetToolStripItemsForAllPresets(
            [NotNull] PresetDirectory<T> argDir,
            Func<T, IMenuItemViewModel> argCreatePresetMenuItem)
        {
            List<IMenuItemViewModel> mis = new List<IMenuItemViewModel>();
            SubMenuItemViewModel[] subDirMis = argDir
                .SubDirs
                .Select(d => GetToolStripItemsForAllPresets(d, argCreatePresetMenuItem)).ToArray();
            if (subDirMis.Any())
            {
                mis.AddRange(subDirMis);
            }

            mis.AddRange(argDir.Presets.Select(argCreatePresetMenuItem).ToArray());

            return CreateMenuItemForDirectory(argDir.DirName, mis);
        }

        [NotNull]
        private static SubMenuItemViewModel CreateMenuItemForDirectory(
            string argDirName,
            IEnumerable<IMenuItemViewModel> argSubItems)
        {
            return new SubMenuItemViewModel(argDirName, new ObservableCollection<IMenuItemViewModel>(argSubItems), true);
        }
    }
}
