using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.Configuration
{
    /// <summary>
    /// Configuration of the inspector tools.
    /// </summary>
    public static class ToolConfig
    {
        /// <summary>
        /// The preset kinds of the tools.
        /// </summary>
        public static class Presets
        {
            /// <summary>
            /// The white balance tool's presets hold its WhiteBalance value.
            /// </summary>
            public static readonly ToolPresetInfo WhiteBalance = new ToolPresetInfo(new[] { "WhiteBalance" });

            public static IEnumerable<ToolPresetInfo> All { get; } = new[] { WhiteBalance };
        }
    }
}
