namespace GARTARO.C1.Core.Sync.Interfaces
{
    /// <summary>
    /// An image that cloud sync may hold as a preview only, without its original file.
    /// </summary>
    public interface ICloudSyncCoreImage
    {
        bool HasOnlyPreview { get; }
    }
}
