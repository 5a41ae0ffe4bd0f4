/*
 * Requests a new thumbnail for a visible variant when one of its properties changes. The change
 * comes from the monitor of visible items. Only properties that Variant.WhatDoesThePropertyAffect
 * classifies as affecting something lead to a request.
 */
using System;
using System.ComponentModel;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Interfaces;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailUpdates
{
    public class UpdateThumbnailsWhenVariantPropertyChanges : IDisposable
    {
        [NotNull] private readonly IThumbnailUpdater m_thumbnailUpdater;
        [NotNull] private readonly VariantAndImagePropertyChangedMonitor m_visibleItems;
        [NotNull] private readonly IDestinationDocumentManager m_destinationManager;

        public UpdateThumbnailsWhenVariantPropertyChanges(
            [NotNull] IThumbnailUpdater argThumbnailUpdater,
            [NotNull] VariantAndImagePropertyChangedMonitor argVisibleItems,
            [NotNull] IDestinationDocumentManager argDestinationManager
        )
        {
            m_thumbnailUpdater = argThumbnailUpdater;
            m_visibleItems = argVisibleItems;
            m_destinationManager = argDestinationManager;

            m_visibleItems.VariantPropertyChanged += OnVisibleVariantPropertyChanged;
        }

        private void OnVisibleVariantPropertyChanged(object argSender, [NotNull] PropertyChangedEventArgs e)
        {
            // Property names classified as None are ignored, so unrelated changes cost no
            // thumbnail request.
            if (Variant.WhatDoesThePropertyAffect(e.PropertyName) != Variant.PropertyAffects.None)
            {
                // The sender is passed through an as-cast, so a sender that is not an IVariant
                // arrives as null.
                m_thumbnailUpdater.RequestNewThumbnail(argSender as IVariant, true);
            }
        }

        public void Dispose()
        {
            m_visibleItems.VariantPropertyChanged -= OnVisibleVariantPropertyChanged;
        }
    }
}
