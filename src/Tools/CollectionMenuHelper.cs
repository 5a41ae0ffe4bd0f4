/*
 * Fills caller-supplied menu item lists with the collections of a session or a catalog. Public
 * methods pick the source collections. Fixed entries get localized names, and user collections
 * keep their own names. Session user collections are added as a flat list filtered by type.
 * Catalog collections go through AddCollectionItem, which walks the tree recursively. It nests
 * each child under the item just added, skips cloud collections and invalid leaf collections, and
 * prunes branches that contain nothing of the requested type. Items are appended, so calling
 * several methods on one list builds the menu in call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.ModelEntities.Path;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.Tools
{
    public class CollectionMenuHelper : ICollectionMenuHelper
    {
        public void AddSessionFixedCollections(List<CollectionMenuItem> argItemsList, ISessionDocument argSession)
        {
            IFolderCollection? captureFolder = argSession.CaptureFolderCollection;

            // The capture folder is added directly, so it gets no cloud or validity check and no
            // child items.
            if (captureFolder != null && captureFolder.IsOnline && Caps.Has(Feature.Capture_Represents_CaptureFolder))
            {
                argItemsList.Add(new CollectionMenuItem(I18N.CAPTURE_FOLDER, captureFolder));
            }

            // Selects and Output go through the recursive path, so their subfolders appear nested
            // under them.
            AddCollectionItem<ICollection>(argSession, argSession.SelectsFolderCollection, argItemsList, I18N.TITLE_SELECTS_FOLDER);
            AddCollectionItem<ICollection>(argSession, argSession.OutputFolderCollection, argItemsList, I18N.OUTPUT_FOLDER);
        }

        public void AddSessionFavorites(List<CollectionMenuItem> argItemsList, ISessionDocument argSession)
        {
            // Adds the session's non-cloud folder collections, not favorites in any other sense.
            AddSessionCollections<IFolderCollection>(argItemsList, argSession);
        }

        public void AddSessionAlbums(List<CollectionMenuItem> argItemsList, ISessionDocument argSession)
        {
          AddSessionCollections<IAlbumCollection>(argItemsList, argSession);
        }

        public void AddSessionSmartAlbums(List<CollectionMenuItem> argItemsList, ISessionDocument argSession)
        {
          AddSessionCollections<ISmartCollection>(argItemsList, argSession);
        }

        public void AddCatalogFixedCollections(List<CollectionMenuItem> argItemsList, ICatalogDocument argCatalog)
        {
            AddCollectionItem<ICollection>(argCatalog, argCatalog.AllImagesCollection, argItemsList);
            AddCollectionItem<ICollection>(argCatalog, argCatalog.RecentImportsCollection, argItemsList);

            if (Caps.Has(Feature.Capture_Represents_CaptureFolder))
            {
                AddCollectionItem<ICollection>(argCatalog, argCatalog.RecentCapturesCollection, argItemsList);
                AddCollectionItem<ICollection>(argCatalog, argCatalog.CaptureCollection, argItemsList, I18N.CAPTURE_FOLDER);
            }
            AddCollectionItem<ICollection>(argCatalog, argCatalog.SelectsCollection, argItemsList, I18N.TITLE_SELECTS_FOLDER);
            AddCollectionItem<ICollection>(argCatalog, argCatalog.OutputsCollection, argItemsList, I18N.OUTPUT_FOLDER);

        }

        public void AddCatalogUserCollections(List<CollectionMenuItem> argItemsList, ICatalogDocument argCatalog)
        {
            var collections = argCatalog.Collections;

            if (collections == null)
                return;

            // With ICollection as the filter, the type check in CheckIfCollectionIsSharable always
            // passes. Every non-cloud, valid collection in the tree is therefore added.
            collections.ToList().ForEach(collection => AddCollectionItem<ICollection>(argCatalog, collection, argItemsList));
        }

        public void AddCatalogUserAlbumCollections(List<CollectionMenuItem> argItemsList, ICatalogDocument argCatalog)
        {
            var collections = argCatalog.Collections;

            if (collections == null)
                return;

            // Keeps albums, plus any group that has an album somewhere below it. For example, a
            // group holding a folder and an album yields the group with only the album under it.
            collections.ToList().ForEach(collection => AddCollectionItem<IAlbumCollection>(argCatalog, collection, argItemsList));
        }

        public void AddInsideCatalogCollections(List<CollectionMenuItem> argItemsList, ICatalogDocument argCatalog)
        {
            AddCollectionItem<ICollection>(argCatalog, argCatalog.InsideCatalogFolderCollection, argItemsList);
        }

        private void AddSessionCollections<T>(List<CollectionMenuItem> argItemsList, ISessionDocument argSession) where T : ICollection
        {
            // Returns early if the session has no collection of type T, before the list is walked.
            if (argSession.Collections.Count(x => x is T) <= 0)
            {
                return;
            }

            foreach (ICollection collection in argSession.Collections)
            {
                // Adds only top-level matches, by their own names; children are not visited here.
                if (collection is T && !(collection is ICloudCollection))
                {
                    argItemsList.Add(new CollectionMenuItem(collection.Name!, collection));
                }
            }
        }

        private void AddCollectionItem<T>(ICaptureOneDocument document, ICollection collection, IList<CollectionMenuItem> itemsList, string name = "") where T : ICollection
        {
            // Don't add cloud collections as valid working folders.
            if (collection == null || collection is ICloudCollection)
            {
                return;
            }

            // Collections with children skip the served check. Only a leaf collection must be
            // accepted by IsValidServedCollection.
            if (!collection.Collections.Any() && !document.IsValidServedCollection(collection))
                return;

            // Adds a collection only if it, or any descendant, is of type T. Non-matching parents
            // are kept so their matching descendants have a place to nest.
            if (CheckIfCollectionIsSharable<T>(collection))
            {
                // An empty name means the collection's own name is used; any other value overrides
                // it.
                itemsList.Add(new CollectionMenuItem(name == string.Empty ? collection.Name! : name, collection));

                var collections = collection.Collections;

                if (collections == null)
                    return;

                // Last() is the item added just above, so each child is placed in that item's
                // children list and filtered with the same T.
                collections.ToList().ForEach(child => AddCollectionItem<T>(document, child, itemsList.Last().CollectionMenuItemChildren));
            }
        }

        private bool CheckIfCollectionIsSharable<T>(ICollection argCollection)
        {
            // Depth-first search that stops at the first match. A collection with no children is
            // shareable only if it is itself a T.
            return argCollection is T || argCollection.Collections.Any(collection => CheckIfCollectionIsSharable<T>(collection));
        }
    }
}
