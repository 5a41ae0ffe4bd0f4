using System;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
    /// <summary>
    /// Represents ViewModels that can change its type and behavior based on some settings.
    /// It is used only with "Heal" layers that can display and behave like "Clone" if the graphical engine is outdated.
    /// </summary>
    public interface IChangeableTypeLayerViewModel
    {
        /// <summary>
        /// Raised when the layer switches between Heal and Clone behaviour. Rebuild any UI that
        /// depends on the layer type.
        /// </summary>
        event Action LayerTypeChanged;
    }
}
