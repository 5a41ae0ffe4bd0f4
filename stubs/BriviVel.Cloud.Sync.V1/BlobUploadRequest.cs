// Stand-in for the cloud sync service's protocol messages (plain data): asking whether a raw file must be uploaded.
namespace BriviVel.Cloud.Sync.V1
{
    /// <summary>
    /// Announces a raw file by its uuid, name and MD5 digest.
    /// </summary>
    public class BlobUploadRequest
    {
        public string Uuid { get; set; } = string.Empty;

        public string Filename { get; set; } = string.Empty;

        public string Md5Digest { get; set; } = string.Empty;
    }

    /// <summary>
    /// Whether the service needs the file's bytes, and where to upload them.
    /// </summary>
    public class BlobUploadResponse
    {
        public Types.BlobState BlobState { get; set; }

        public string Url { get; set; } = string.Empty;

        public static class Types
        {
            /// <summary>
            /// Unspecified is the zero value; only Required asks for the file's bytes.
            /// </summary>
            public enum BlobState
            {
                Unspecified,
                Required
            }
        }
    }
}
