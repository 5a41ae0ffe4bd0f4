// Stand-in for the live-sharing service's protocol messages (plain data): a page of the session list.
using Google.Protobuf.Collections;

namespace CaptureOne.Cloud
{
    /// <summary>
    /// Asks for one page of live sessions; an empty page token asks for the first page.
    /// </summary>
    public class CloudSessionListRequest
    {
        public string ResourceUuid { get; set; } = string.Empty;

        public string ProjectUuid { get; set; } = string.Empty;

        public Types.ExcludesProjectSessions ExcludeProjectSessions { get; set; }

        public string NextPageToken { get; set; } = string.Empty;

        public static class Types
        {
            public enum ExcludesProjectSessions
            {
                False,
                True
            }
        }
    }

    /// <summary>
    /// One page of live sessions; an empty next page token marks the last page.
    /// </summary>
    public class CloudSessionListResponse
    {
        public RepeatedField<CloudSession> CloudSessions { get; } = new RepeatedField<CloudSession>();

        public CurrentQuota? CurrentQuota { get; set; }

        public string NextPageToken { get; set; } = string.Empty;
    }
}
