using System;
using System.Collections.Generic;
using GARTARO.C1.Framework.Messaging;

namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// An open document (a session or a catalog).
    /// </summary>
    public interface ICaptureOneDocument
    {
        ICollection? PrimarySelectedCollection { get; }

        ICollectionSelection? PrimarySelectedCollectionSelection { get; }

        IMessageBus MessageBus { get; }

        bool IsValidServedCollection(ICollection argCollection);

        bool IsReadonly { get; }

        Guid UUID { get; }

        string Name { get; }

        /// <summary>
        /// The root-level collections of the document.
        /// </summary>
        IEnumerable<ICollection> Collections { get; }

        /// <summary>
        /// True once the document's collections are loaded; <see cref="CollectionsLoadedEvent"/> is raised then.
        /// </summary>
        bool CollectionsLoaded { get; }

        event EventHandler CollectionsLoadedEvent;

        IEnumerable<ICollection> GetAllCollections(bool argIncludeSmartAlbums, bool argRecursive);
    }
}
