using System.Collections.Generic;
using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.ViewModels.Tools
{
    /// <summary>
    /// Fills menu lists with the collections of a document.
    /// </summary>
    public interface ICollectionMenuHelper
    {
        void AddSessionFixedCollections(List<CollectionMenuItem> argItemsList, ISessionDocument argSession);

        void AddSessionFavorites(List<CollectionMenuItem> argItemsList, ISessionDocument argSession);

        void AddSessionAlbums(List<CollectionMenuItem> argItemsList, ISessionDocument argSession);

        void AddCatalogUserAlbumCollections(List<CollectionMenuItem> argItemsList, ICatalogDocument argCatalog);
    }
}
