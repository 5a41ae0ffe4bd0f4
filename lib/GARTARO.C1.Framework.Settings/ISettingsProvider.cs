using System.ComponentModel;

namespace GARTARO.C1.Framework.Settings
{
    /// <summary>
    /// One application setting; raises PropertyChanged for <see cref="Value"/> when it changes.
    /// </summary>
    public interface ISettingsProvider<T> : INotifyPropertyChanged
    {
        T Value { get; }
    }
}
