/*
 * Lets a caller announce that a tool's layout properties have changed.
 */
namespace GARTARO.C1.ViewModels.Tools.InspectorTool.Layout
{
    public interface ISupportToolLayoutProperties
    {
        public void NotifyToolLayoutPropertiesChanged();
    }
}
