namespace GARTARO.C1.Core.Sync.Interfaces
{
    /// <summary>
    /// Tells whether the file of an image is out of reach (offline); implemented by the documents.
    /// </summary>
    public interface ICoreImageAvailabilityChecker
    {
        bool IsImageOffline(ICoreImage argImage);
    }
}
