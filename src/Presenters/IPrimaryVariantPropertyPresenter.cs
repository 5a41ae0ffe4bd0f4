using System.ComponentModel;

using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Presenters
{
    /// <summary>
    /// Presents one adjustment property of the primary variant: its value, whether the property is
    /// enabled, and the variant it is read from. Raises PropertyChanged when any of them changes.
    /// </summary>
    public interface IPrimaryVariantPropertyPresenter<T> : INotifyPropertyChanged
    {
        T Value { get; }

        bool Enabled { get; }

        IVariant? PrimaryVariant { get; }
    }
}
