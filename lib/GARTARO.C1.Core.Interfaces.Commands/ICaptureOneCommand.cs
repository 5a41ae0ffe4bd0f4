using System.ComponentModel;

namespace GARTARO.C1.Core.Interfaces.Commands
{
    /// <summary>
    /// A command of the application; raises PropertyChanged for "CanExecute" when that changes.
    /// </summary>
    public interface ICaptureOneCommand : INotifyPropertyChanged
    {
        bool CanExecute { get; }

        void Execute();
    }
}
