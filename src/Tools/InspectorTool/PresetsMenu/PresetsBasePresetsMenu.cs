/*
 * Assembles the full presets menu for one preset type from three generators in fixed order: user
 * presets, built-in presets, then management. The two list generators get the item factory bound
 * to the apply action, and the management generator gets it with the delete action, so one factory
 * serves both roles. Directory roots are passed on as functions and are not read here.
 */
using GARTARO.C1.Core.Presets;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.ResharperAnnotations;
using System;
using System.Collections.Generic;


namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu
{
	public class PresetsBasePresetsMenu<TPreset> : IMenuGenerator where TPreset : PresetBase
    {
        [NotNull] private readonly MenuBuilder m_presetsMenuBuilder;

        /// <summary>
        /// Makes a preset's item; the action is what the item runs with that preset, either apply
        /// or delete depending on which generator calls it.
        /// </summary>
        public delegate IMenuItemViewModel CreateMenuItemForPreset(
           [NotNull] TPreset argPreset,
           [NotNull] Action<TPreset> argOnClick);

        public PresetsBasePresetsMenu(
            [NotNull] Func<PresetDirectory<TPreset>> argGetUserPresetsRoot,
            [NotNull] Func<PresetDirectory<TPreset>> argGetBuilInPresetsRoot,
            [NotNull] Action<TPreset> argApplyPreset,
            [NotNull] Action argSavePreset,
            [NotNull] Action<TPreset> argDeletePreset,
            [NotNull] CreateMenuItemForPreset argCreateMenuItem,
            [NotNull] Func<bool> argIsAddEnabled)
        {
            m_presetsMenuBuilder = new MenuBuilder();
            var userPresetsMenu = new PresetsListMenuGenerator<TPreset>(
                argGetUserPresetsRoot,
                p => argCreateMenuItem(p, argApplyPreset));
            m_presetsMenuBuilder.Add(userPresetsMenu);
            var builtInPresetsMenu = new PresetsListMenuGenerator<TPreset>(
                argGetBuilInPresetsRoot,
                p => argCreateMenuItem(p, argApplyPreset));
            m_presetsMenuBuilder.Add(builtInPresetsMenu);
            // Gets the user root again, so the delete menu lists only user presets, never built-in
            // ones.
            var manageMenu = new PresetsBaseManagementMenuGenerator<TPreset>(
                argGetUserPresetsRoot,
                argDeletePreset,
                argSavePreset,
                argIsAddEnabled,
                (p,c) => argCreateMenuItem(p, c));
            m_presetsMenuBuilder.Add(manageMenu);
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            return m_presetsMenuBuilder.Generate();
        }
    }
}
