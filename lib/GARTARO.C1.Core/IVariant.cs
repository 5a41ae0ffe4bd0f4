using System.Drawing;
using System.Collections.Generic;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// A variant of an image in a document.
    /// </summary>
    public interface IVariant : ICoreVariant
    {
        /// <summary>
        /// The image the variant belongs to.
        /// </summary>
        IImage? Image { get; }

        string UUID { get; }

        /// <summary>
        /// The size of the variant's image in pixels.
        /// </summary>
        Size ImageDimensions { get; }

        /// <summary>
        /// The styles applied to the variant, oldest first.
        /// </summary>
        IList<IStyle> AppliedStyles { get; }
    }
}
