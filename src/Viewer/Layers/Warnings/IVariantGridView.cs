namespace GARTARO.C1.ViewModels.Viewer.Layers.Warnings
{
    using System.ComponentModel;

    using GARTARO.C1.Core;
    using GARTARO.C1.Core.ModelEntities;

    /// <summary>
    /// A view of the viewer's grid that shows one variant; raises PropertyChanged when its variant
    /// or its mode changes.
    /// </summary>
    public interface IVariantGridView : INotifyPropertyChanged
    {
        IVariant? Variant { get; }

        VariantGridItemMode VariantGridItemMode { get; }

        ICaptureOneDocument? Document { get; }
    }

    /// <summary>
    /// How a grid view shows its variant.
    /// </summary>
    public enum VariantGridItemMode
    {
    }
}
