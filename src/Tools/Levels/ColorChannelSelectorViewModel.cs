using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.ViewModels.Tools.Levels
{
    /// <summary>
    /// Selects the colour channel a curve or level works on.
    /// </summary>
    public class ColorChannelSelectorViewModel : ViewModelBase
    {
        private ColorChannel m_channel;

        public ColorChannel Channel
        {
            get => m_channel;
            set => NotifyIfValueChanged(value, ref m_channel);
        }
    }
}
