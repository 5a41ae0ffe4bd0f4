// Stand-in for the live-sharing service's protocol messages (plain data): a page of the project list.
using Google.Protobuf.Collections;

namespace CaptureOne.Cloud
{
    /// <summary>
    /// Asks for one page of live projects; an empty page token asks for the first page.
    /// </summary>
    public class ProjectListRequest
    {
        public string NextPageToken { get; set; } = string.Empty;
    }

    /// <summary>
    /// One page of live projects; an empty next page token marks the last page.
    /// </summary>
    public class ProjectListResponse
    {
        public RepeatedField<CloudProject> Projects { get; } = new RepeatedField<CloudProject>();

        public CurrentQuota? CurrentQuota { get; set; }

        public string NextPageToken { get; set; } = string.Empty;
    }
}
