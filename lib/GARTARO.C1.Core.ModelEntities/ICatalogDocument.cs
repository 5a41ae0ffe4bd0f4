/*
 * Declares what a catalog document adds to an open document: its fixed collections and a check of
 * whether an image path is already in its database.
 */
namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A catalog document: its fixed collections and its image database.
    /// </summary>
    public interface ICatalogDocument : ICaptureOneDocument
    {
        /// <summary>
        /// Each fixed collection is nullable, so callers check it before use.
        /// </summary>
        ICollection? AllImagesCollection { get; }

        ICollection? RecentImportsCollection { get; }

        ICollection? RecentCapturesCollection { get; }

        ICollection? CaptureCollection { get; }

        ICollection? SelectsCollection { get; }

        ICollection? OutputsCollection { get; }

        ICollection? InsideCatalogFolderCollection { get; }

        bool ImageAlreadyExistsInDatabaseBasedOnPath(string argPath, bool argIgnoreCase);
    }
}
