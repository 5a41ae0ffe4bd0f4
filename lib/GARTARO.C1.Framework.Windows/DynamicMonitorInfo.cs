using System.ComponentModel;

namespace GARTARO.C1.Framework.Windows
{
    /// <summary>
    /// The monitor of a window, kept up to date by the window as it moves.
    /// </summary>
    public class DynamicMonitorInfo : IDynamicMonitorInfo
    {
        private string? m_screenProfile;

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>The path of the colour profile of the monitor.</summary>
        public string? ScreenProfile
        {
            get => m_screenProfile;
            set
            {
                if (m_screenProfile != value)
                {
                    m_screenProfile = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ScreenProfile)));
                }
            }
        }
    }
}
