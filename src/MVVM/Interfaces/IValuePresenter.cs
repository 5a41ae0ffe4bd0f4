using System.ComponentModel;

namespace GARTARO.C1.ViewModels.MVVM.Interfaces
{
    /// <summary>
    /// Presents one value; raises PropertyChanged when it changes.
    /// </summary>
    public interface IValuePresenter<T> : INotifyPropertyChanged
    {
        T Value { get; }
    }
}
