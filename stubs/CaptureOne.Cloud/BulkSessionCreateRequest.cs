// Stand-in for the live-sharing service's protocol messages (plain data): creating the sessions of a project at once.
using Google.Protobuf.Collections;

namespace CaptureOne.Cloud
{
    public class BulkSessionCreateRequest
    {
        public string DocumentName { get; set; } = string.Empty;

        public string ResourceUuid { get; set; } = string.Empty;

        public string ParentUuid { get; set; } = string.Empty;

        public string ProcessRecipeName { get; set; } = string.Empty;

        public RepeatedField<Types.Collection> CollectionList { get; } = new RepeatedField<Types.Collection>();

        public static class Types
        {
            public class Collection
            {
                public string CollectionUuid { get; set; } = string.Empty;

                public string DisplayName { get; set; } = string.Empty;
            }
        }
    }

    /// <summary>
    /// One answer per collection, each with its own HTTP status, and the connection for live updates.
    /// </summary>
    public class BulkSessionCreateResponse
    {
        public RepeatedField<Types.CloudSessionAndResponse> CloudSessionList { get; } = new RepeatedField<Types.CloudSessionAndResponse>();

        public SignalR? Signalr { get; set; }

        public static class Types
        {
            public class CloudSessionAndResponse
            {
                public string CollectionUuid { get; set; } = string.Empty;

                public int StatusCode { get; set; }

                public CloudSession CloudSession { get; set; } = new CloudSession();
            }
        }
    }
}
