/*
 * Requests new color-management overlays on thumbnails whenever the color profile manager reports
 * a change of proof profile. The subscription is made in the constructor and stays until Dispose
 * removes it.
 */
using System;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.Thumbnails;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailUpdates
{
    public class UpdateThumbnailsWhenProofingSettingsChange : IDisposable
    {
        [NotNull] private readonly IThumbnailUpdater m_thumbnailUpdater;
        [NotNull] private readonly IColorProfileManager m_colorProfileManager;

        public UpdateThumbnailsWhenProofingSettingsChange(
            [NotNull] IThumbnailUpdater argThumbnailUpdater, 
            [NotNull] IColorProfileManager argColorProfileManager
            )
        {
            m_thumbnailUpdater = argThumbnailUpdater;
            m_colorProfileManager = argColorProfileManager;
            m_colorProfileManager.ProofProfileChanged += OnProofProfileChanged;
        }

        private void OnProofProfileChanged(object argSender, EventArgs argEventArgs)
        {
            // Only overlays are requested, not full thumbnails, and the event arguments are
            // ignored.
            m_thumbnailUpdater.RequestNewOverlays(ApplicationSettingsTypes.ColorManagement);
        }

        public void Dispose()
        {
            // Without this, the color profile manager keeps a reference to this object through the
            // handler.
            m_colorProfileManager.ProofProfileChanged -= OnProofProfileChanged;
        }

    }
}
