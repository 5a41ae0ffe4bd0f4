namespace GARTARO.C1.ViewModels.Viewer
{
    using System.ComponentModel;

    using GARTARO.C1.Core;

    /// <summary>
    /// The primary and compare variants of the viewer; raises PropertyChanged when either changes.
    /// </summary>
    public interface IPrimaryAndCompareVariantViewModel : INotifyPropertyChanged
    {
        ICoreVariant PrimaryVariant { get; }

        ICoreVariant CompareVariant { get; }
    }
}
