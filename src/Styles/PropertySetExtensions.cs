/*
 * Picks the tool preset whose variant properties share the most keys with the keys set in a
 * property set, after dropping presets that share none.
 */
using System.Linq;
using GARTARO.C1.Framework.Collections;
using GARTARO.C1.ModelEntities;
using GARTARO.C1.ViewModels.Tools.InspectorTool.Configuration;

namespace GARTARO.C1.ViewModels.Styles
{
    public static class PropertySetExtensions
    {
        public static ToolPresetInfo FindPresetInfoMatchingPropertySetKeys(this IPropertySet argPropSet)
        {
            var setKeysInPropertySet = argPropSet.GetSetKeys();
            // Intersect counts distinct shared keys; e.g. set keys A, B and C against preset X
            // with A and preset Y with B and C give counts 1 and 2, so Max keeps Y.
            var matchingPreset = ToolConfig.Presets.All
                .Select(preset => new
                {
                    preset,
                    intersectCount = preset.VariantProperties.Intersect(setKeysInPropertySet).Count()
                })
                .Where(a => a.intersectCount > 0)
                .Select(a => new
                {
                    CommonPropertiesCount = a.intersectCount,
                    PresetInfo = a.preset
                })
                .Max((a,b)=>a.CommonPropertiesCount.CompareTo(b.CommonPropertiesCount));

            return matchingPreset?.PresetInfo;

        }
    }
}
