using System.Collections.Generic;

namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A collection of images in a document (folder, album, smart album…).
    /// </summary>
    public interface ICollection
    {
        string CloudId { get; }

        string Name { get; }

        /// <summary>
        /// True while the collection is shared by a live session.
        /// </summary>
        bool IsSharedOnline { get; set; }

        bool IsDisposed { get; }

        /// <summary>
        /// The child collections; never null, empty for a collection without children.
        /// </summary>
        IEnumerable<ICollection> Collections { get; }
    }
}
