/*
 * Keeps a tool's named settings in a string-keyed dictionary whose values may be null.
 */
using System.Collections.Generic;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    public interface IInspectorToolProperties
    {
        Dictionary<string, object?> Properties { get; }
        
        /// <summary>
        /// Replaces existing properties
        /// </summary>
        void SetProperties(Dictionary<string, object?> argProperties);
    }
}
