namespace GARTARO.C1.Core.Messaging.ModelMessages
{
    /// <summary>
    /// Posted on a document's bus when the file of an image becomes reachable again.
    /// </summary>
    public class ImageCameOnlineMessage
    {
        public ImageCameOnlineMessage(IImage argImage)
        {
            Image = argImage;
        }

        public IImage Image { get; }
    }
}
