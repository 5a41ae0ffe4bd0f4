using System.ComponentModel;

namespace GARTARO.C1.Framework.Windows
{
    /// <summary>
    /// The monitor a window is shown on; raises a change when the window moves to another
    /// monitor or that monitor's settings change.
    /// </summary>
    public interface IDynamicMonitorInfo : INotifyPropertyChanged
    {
    }
}
