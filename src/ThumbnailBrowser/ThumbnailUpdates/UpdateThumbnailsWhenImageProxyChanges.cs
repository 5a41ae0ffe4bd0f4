/*
 * Requests fresh thumbnails when an image's proxy becomes available, listening on two channels: a
 * ProxyFileDownloadedMessage from the optional message bus and the proxy manager's
 * ProxyReadyEvent. Both paths request a new thumbnail for every variant of the affected image,
 * with the flag set to false. The subscriptions are made in the constructor and removed in
 * Dispose, which is needed to detach from the proxy manager's event.
 */
using System;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.ViewModels.ProxyProcessing;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailUpdates
{
    internal class UpdateThumbnailsWhenImageProxyChanges : IDisposable, IHandleMessage<ProxyFileDownloadedMessage>, IIdentifiable
    {
        [NotNull] private readonly IThumbnailUpdater m_thumbnailUpdater;
        [NotNull] private readonly IProxyManager m_proxyManager;
        [CanBeNull] private readonly IMessageSubscribeService m_messageSubscribeService;
        /// <summary>
        /// A new identifier is created for each instance and exposed through IIdentifiable.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        public UpdateThumbnailsWhenImageProxyChanges(
            [NotNull] IThumbnailUpdater argThumbnailUpdater,
            [NotNull] IProxyManager argProxyManager,
            [CanBeNull] IMessageSubscribeService argMessageBus
            )
        {
            m_thumbnailUpdater = argThumbnailUpdater;
            m_proxyManager = argProxyManager;
            m_messageSubscribeService = argMessageBus;

            // Without a message bus, only the proxy manager event is used.
            m_messageSubscribeService?.Subscribe<ProxyFileDownloadedMessage>(this);
            m_proxyManager.ProxyReadyEvent += OnProxyReadyEvent;
        }

        void IHandleMessage<ProxyFileDownloadedMessage>.Handle(ProxyFileDownloadedMessage argMessage)
        {
            var variants = argMessage?.Image.Variants;
            if (variants != null)
            {
                foreach (IVariant variant in variants)
                {
                    m_thumbnailUpdater.RequestNewThumbnail(variant, false);
                }
            }
        }

        private void OnProxyReadyEvent(object argSender, ProxyReadyEventArgs argProxyReadyEventArgs)
        {
            // A null argument, image or variant list does nothing.
            var variants = argProxyReadyEventArgs?.Image?.Variants;
            if (variants != null)
            {
                foreach (IVariant variant in variants)
                {
                    m_thumbnailUpdater.RequestNewThumbnail(variant, false);
                }
            }
        }

        public void Dispose()
        {
            m_proxyManager.ProxyReadyEvent -= OnProxyReadyEvent;
            m_messageSubscribeService?.Unsubscribe<ProxyFileDownloadedMessage>(this);
        }
    }
}
