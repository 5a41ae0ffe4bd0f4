// Stand-in for the live-sharing service's protocol messages (plain data): one shared session of a collection.
namespace CaptureOne.Cloud
{
    /// <summary>
    /// A live session: one collection of a document shared online, on its own or as part of a project.
    /// </summary>
    public class CloudSession
    {
        public string Uuid { get; set; } = string.Empty;

        public string CollectionUuid { get; set; } = string.Empty;

        /// <summary>
        /// The project the session belongs to; empty for a session of its own.
        /// </summary>
        public string ParentUuid { get; set; } = string.Empty;

        public string ResourceUuid { get; set; } = string.Empty;

        public string DisplayName { get; set; } = string.Empty;

        public string DocumentName { get; set; } = string.Empty;

        public string ProcessRecipeName { get; set; } = string.Empty;

        public string ExpiresAt { get; set; } = string.Empty;
    }
}
