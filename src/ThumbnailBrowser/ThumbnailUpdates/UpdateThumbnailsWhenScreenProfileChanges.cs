/*
 * Requests new color-management overlays whenever the monitor information raises PropertyChanged,
 * so the thumbnails follow changes of the screen. The handler is attached in the constructor and
 * detached in Dispose.
 */
using System;
using System.ComponentModel;
using GARTARO.C1.Core.Thumbnails;
using GARTARO.C1.Framework.Windows;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailUpdates
{
    internal class UpdateThumbnailsWhenScreenProfileChanges : IDisposable
    {
        [NotNull] private readonly IThumbnailUpdater m_thumbnailUpdater;

        [NotNull] public IDynamicMonitorInfo MonitorInfo { get; }

        public UpdateThumbnailsWhenScreenProfileChanges(
            [NotNull] IThumbnailUpdater argThumbnailUpdater,
            [NotNull] IDynamicMonitorInfo argDynamicMonitorInfo)
        {
            m_thumbnailUpdater = argThumbnailUpdater;
            MonitorInfo = argDynamicMonitorInfo;
            MonitorInfo.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object argSender, PropertyChangedEventArgs argPropertyChangedEventArgs)
        {
            // Any property change triggers a request; the property name is not checked.
            m_thumbnailUpdater.RequestNewOverlays(ApplicationSettingsTypes.ColorManagement);
        }

        public void Dispose()
        {
            // Detaches from the same MonitorInfo instance it attached to, since that property has
            // no setter.
            MonitorInfo.PropertyChanged -= OnPropertyChanged;
        }
    }
}
