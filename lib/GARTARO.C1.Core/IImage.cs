using System;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// An image of a document, which holds one or more variants.
    /// </summary>
    public interface IImage
    {
        Guid UUID { get; }

        string DisplayName { get; }

        /// <summary>
        /// The file name of the image, with its extension.
        /// </summary>
        string DisplayNameWithExtension { get; }

        /// <summary>
        /// The folder of the image file, ending with a directory separator.
        /// </summary>
        string PathToImageDirectory { get; }
    }
}
