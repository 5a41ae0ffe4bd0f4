namespace GARTARO.C1.ViewModels.Tools.Video
{
    /// <summary>
    ///     Base interface for Export Profile Destination Editor.
    /// </summary>
    public interface IExportProfileDestinationModel
    {
        string FileName { get; set; }
        /// <summary>
        /// Nullable, unlike FileName, so handle a missing directory.
        /// </summary>
        string? FileDirectory { get; set; }
    }
}
