// Stand-in for the cloud sync service's protocol messages (plain data): albums, listed page by page, created and submitted.
using Google.Protobuf.Collections;

namespace BriviVel.Cloud.Sync.V1
{
    /// <summary>
    /// An album of the cloud sync service.
    /// </summary>
    public class Album
    {
        public string Uuid { get; set; } = string.Empty;

        public string DisplayName { get; set; } = string.Empty;

        public string Source { get; set; } = string.Empty;
    }

    /// <summary>
    /// Asks for one page of albums; an empty page token asks for the first page.
    /// </summary>
    public class AlbumListRequest
    {
        public string NextPageToken { get; set; } = string.Empty;
    }

    /// <summary>
    /// One page of albums; an empty next page token marks the last page.
    /// </summary>
    public class AlbumListResponse
    {
        public RepeatedField<Album> Albums { get; } = new RepeatedField<Album>();

        public string NextPageToken { get; set; } = string.Empty;
    }

    public class AlbumCreateRequest
    {
        public Album Album { get; set; } = new Album();
    }

    public class AlbumCreateResponse
    {
    }

    /// <summary>
    /// Marks an album whose variants are all uploaded as complete.
    /// </summary>
    public class AlbumSubmitRequest
    {
        public string Uuid { get; set; } = string.Empty;
    }

    public class AlbumSubmitResponse
    {
    }
}
