using System;
using GARTARO.C1.Core;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Items
{
    /// <summary>
    /// Creates the menu entry of a stored preset; clicking the entry applies the preset.
    /// </summary>
    public class StoredPresetMenuItemFactory
    {
        [NotNull] private readonly Action<IStyle> m_applyPreset;

        public StoredPresetMenuItemFactory([NotNull] Action<IStyle> argApplyPreset)
        {
            m_applyPreset = argApplyPreset;
        }

        public IMenuItemViewModel Convert([NotNull] IStyle argPreset)
        {
            return new CommandMenuItemViewModel(argPreset.DisplayName, () => m_applyPreset(argPreset));
        }
    }
}
