namespace GARTARO.C1.ViewModels.Viewer
{
    using System.ComponentModel;
    using System.Windows.Media;

    /// <summary>
    /// The brushes that mark the selected and the compare variant in the viewer; raises
    /// PropertyChanged when a brush changes.
    /// </summary>
    public interface IBorderBrushProvider : INotifyPropertyChanged
    {
        Brush VariantSelectedBrush { get; }

        Brush VariantCompareBrush { get; }
    }
}
