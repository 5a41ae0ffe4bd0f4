// Stand-in for the live-sharing service's protocol messages (plain data): the sharing status of a collection or a project.
namespace CaptureOne.Cloud
{
    public class CollectionStatusRequest
    {
        public string CollectionUuid { get; set; } = string.Empty;
    }

    /// <summary>
    /// The session on record for the collection, if any.
    /// </summary>
    public class CollectionStatusResponse
    {
        public CloudSession? CloudSession { get; set; }

        public CurrentQuota? CurrentQuota { get; set; }
    }

    public class ProjectStatusRequest
    {
        public string ResourceUuid { get; set; } = string.Empty;

        public ProjectType ProjectType { get; set; }
    }

    /// <summary>
    /// The project on record for the document and project type, if any.
    /// </summary>
    public class ProjectStatusResponse
    {
        public CloudProject? CloudProject { get; set; }

        public CurrentQuota? CurrentQuota { get; set; }
    }
}
