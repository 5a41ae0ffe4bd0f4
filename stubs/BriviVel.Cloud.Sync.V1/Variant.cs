// Stand-in for the cloud sync service's protocol messages (plain data): variants with their raw files, listed page by page and uploaded.
using Google.Protobuf.Collections;

namespace BriviVel.Cloud.Sync.V1
{
    /// <summary>
    /// The raw file of a variant; <see cref="Url"/> is where it is downloaded from.
    /// </summary>
    public class RawImage
    {
        public string Uuid { get; set; } = string.Empty;

        public string Filename { get; set; } = string.Empty;

        public string Url { get; set; } = string.Empty;
    }

    /// <summary>
    /// A variant of an album, with its raw file and its adjustment settings as text.
    /// </summary>
    public class Variant
    {
        public string Uuid { get; set; } = string.Empty;

        public string Album { get; set; } = string.Empty;

        public string DisplayName { get; set; } = string.Empty;

        public RawImage Raw { get; set; } = new RawImage();

        public string Settings { get; set; } = string.Empty;
    }

    /// <summary>
    /// Asks for one page of the variants of an album; an empty page token asks for the first page.
    /// </summary>
    public class VariantsStateRequest
    {
        public string Album { get; set; } = string.Empty;

        public string NextPageToken { get; set; } = string.Empty;
    }

    /// <summary>
    /// One page of variants, with the album's total count of variants.
    /// </summary>
    public class VariantsStateResponse
    {
        public long Total { get; set; }

        public RepeatedField<Variant> Variants { get; } = new RepeatedField<Variant>();

        public string NextPageToken { get; set; } = string.Empty;
    }

    public class VariantUploadRequest
    {
        public Variant Variant { get; set; } = new Variant();
    }

    public class VariantUploadResponse
    {
    }
}
