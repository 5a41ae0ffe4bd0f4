using System.ComponentModel;
using System.Windows.Input;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    /// <summary>
    /// ViewModel for a command displayed in the inspector tool's command slots
    /// </summary>
    public interface IToolCommand : INotifyPropertyChanged
    {
        /// <summary>
        /// Command that must support 
        /// a notifier parameter containing the command ( == this ) 
        /// see DataContextCommand extension method that sets the DataContext property on the notifier before relying the command 
        /// </summary>
        ICommand Command { get; }
        
        /// <summary>
        /// The tooltip shown on hover
        /// </summary>
        string? ToolTip { get; }
    }
}
