using System.Drawing;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// A variant of an image in a document.
    /// </summary>
    public interface IVariant : ICoreVariant
    {
        string UUID { get; }

        /// <summary>
        /// The size of the variant's image in pixels.
        /// </summary>
        Size ImageDimensions { get; }
    }
}
