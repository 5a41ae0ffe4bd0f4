namespace GARTARO.C1.Core.Messaging.ModelMessages
{
    /// <summary>
    /// Posted on a document's bus when the proxy file of an image has been downloaded.
    /// </summary>
    public class ProxyFileDownloadedMessage
    {
        public ProxyFileDownloadedMessage(IImage argImage)
        {
            Image = argImage;
        }

        public IImage Image { get; }
    }
}
