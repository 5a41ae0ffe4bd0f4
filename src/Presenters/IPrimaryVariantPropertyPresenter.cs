using System.ComponentModel;
using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Presenters
{
    /// <summary>
    /// Presents one property of the primary variant, and whether it can be edited.
    /// </summary>
    public interface IPrimaryVariantPropertyPresenter<T> : INotifyPropertyChanged
    {
        IVariant? PrimaryVariant { get; }

        bool Enabled { get; }
    }
}
