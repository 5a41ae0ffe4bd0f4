using System.Collections.Generic;

namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A collection of images in a document (folder, album, smart album…).
    /// </summary>
    public interface ICollection
    {
        string? Name { get; }

        IEnumerable<ICollection> Collections { get; }
    }
}
