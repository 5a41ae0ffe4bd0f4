// Stand-in for the live-sharing service's protocol messages (plain data): creating and deleting a project.
namespace CaptureOne.Cloud
{
    public class ProjectCreateRequest
    {
        public string DocumentName { get; set; } = string.Empty;

        public string ResourceUuid { get; set; } = string.Empty;

        public ProjectType ProjectType { get; set; }

        public string DisplayName { get; set; } = string.Empty;
    }

    public class ProjectCreateResponse
    {
        public CloudProject CloudProject { get; set; } = new CloudProject();
    }

    public class ProjectDeleteRequest
    {
        public string ProjectUuid { get; set; } = string.Empty;
    }

    public class ProjectDeleteResponse
    {
    }
}
