using GARTARO.ModelCoreWrapper;
using System.ComponentModel;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// A variant of an image in a document.
    /// </summary>
    public interface IVariant : ICoreVariant, INotifyPropertyChanged
    {
        CoProcessingEngine? ProcessingEngine { get; }
        IImage? Image { get; }

        T GetValue<T>(string argPropertyName);

        void SetValue<T>(string argPropertyName, T argValue);
    }
}
