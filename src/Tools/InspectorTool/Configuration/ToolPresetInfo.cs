using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.Configuration
{
    /// <summary>
    /// What the presets of one tool hold: the variant properties the tool adjusts.
    /// </summary>
    public class ToolPresetInfo
    {
        public ToolPresetInfo(IEnumerable<string> argVariantProperties)
        {
            VariantProperties = argVariantProperties;
        }

        public IEnumerable<string> VariantProperties { get; }
    }
}
