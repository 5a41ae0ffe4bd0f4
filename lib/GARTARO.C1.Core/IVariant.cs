using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// A variant of an image in a document.
    /// </summary>
    public interface IVariant : ICoreVariant
    {
        CoProcessingEngine? ProcessingEngine { get; }

        IImage? Image { get; }
    }
}
