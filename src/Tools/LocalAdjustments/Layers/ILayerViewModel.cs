using System.ComponentModel;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
    /// <summary>
    /// Common base for view models for layers.
    /// One ILayerViewModel corresponds to one layer from the underlying image.
    /// </summary>
    public interface ILayerViewModel : INotifyPropertyChanged
    {
        CoreCloneMethod CloneMethod { get; }
        bool IsEnabled { get; set; }
        string Name { get; set; }
        bool HasLumaMask { get; set; }
        bool CanAddLuma { get; }
        bool IsEditable { get; }
        /// <summary>
        /// When CanReorder is false, the layer must keep its place in the list.
        /// </summary>
        bool CanReorder { get; }
        /// <summary>
        /// Tells whether this layer matches the given settings, which lets callers recognise a
        /// layer of the same kind.
        /// </summary>
        bool IsMatching(ILayerViewModelSettings argLayerSettings);
    }
}
