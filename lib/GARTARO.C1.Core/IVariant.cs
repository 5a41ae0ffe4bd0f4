using System.Collections.Generic;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// A variant of an image in a document.
    /// </summary>
    public interface IVariant : ICoreVariant
    {
        IImage? Image { get; }

        /// <summary>
        /// The styles applied to the variant, oldest first.
        /// </summary>
        IList<IStyle> AppliedStyles { get; }
    }
}
