using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    /// <summary>
    /// The collapsed state of a tool, shared by every view of the tool.
    /// </summary>
    public interface IToolLayoutNotifier : INotifyPropertyChanged
    {
        bool Collapsed { get; set; }
    }
}
