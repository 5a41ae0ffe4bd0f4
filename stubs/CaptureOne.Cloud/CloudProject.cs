// Stand-in for the live-sharing service's protocol messages (plain data): a shared project and its type.
namespace CaptureOne.Cloud
{
    /// <summary>
    /// The kind of collections a live project shares.
    /// </summary>
    public enum ProjectType
    {
        Album,
        Folder
    }

    /// <summary>
    /// A live project: all albums or all favourite folders of a document shared together.
    /// </summary>
    public class CloudProject
    {
        public string Uuid { get; set; } = string.Empty;

        public string ResourceUuid { get; set; } = string.Empty;

        public ProjectType ProjectType { get; set; }

        public string DisplayName { get; set; } = string.Empty;

        public string DocumentName { get; set; } = string.Empty;

        public string ExpiresAt { get; set; } = string.Empty;
    }
}
