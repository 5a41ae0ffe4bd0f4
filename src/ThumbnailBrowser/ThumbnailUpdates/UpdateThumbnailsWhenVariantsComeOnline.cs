/*
 * Requests new thumbnails for all variants of an image when an ImageCameOnlineMessage arrives on
 * the message bus. The constructor subscribes to that message and Dispose unsubscribes.
 */
using System;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Messaging;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailUpdates
{
    public sealed class UpdateThumbnailsWhenVariantsComeOnline 
        : IDisposable, IHandleMessage<ImageCameOnlineMessage>, IIdentifiable
    {
        [NotNull] private readonly IThumbnailUpdater m_thumbnailUpdater;
        [NotNull] private readonly IMessageSubscribeService m_messageSubscribeService;
        Guid IIdentifiable.Id { get; }

        public UpdateThumbnailsWhenVariantsComeOnline(
            [NotNull] IThumbnailUpdater argThumbnailUpdater,
            [NotNull] IMessageSubscribeService argMessageSubscribeService)
        {
            m_thumbnailUpdater = argThumbnailUpdater;
            m_messageSubscribeService = argMessageSubscribeService;
            m_messageSubscribeService.Subscribe<ImageCameOnlineMessage>(this);
        }

        public void Dispose()
        {
            // Call this to stop the bus delivering messages to this instance.
            m_messageSubscribeService.Unsubscribe<ImageCameOnlineMessage>(this);
        }

        void IHandleMessage<ImageCameOnlineMessage>.Handle(ImageCameOnlineMessage argMessage)
        {
            // Each variant of the image gets its own request, with the flag set to true, whereas
            // the proxy updates pass false.
            foreach (IVariant variant in argMessage.Image.Variants)
            {
                m_thumbnailUpdater.RequestNewThumbnail(variant, true);
            }
        }
    }
}
