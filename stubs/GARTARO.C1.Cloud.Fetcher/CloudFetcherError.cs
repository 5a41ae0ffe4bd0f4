// Stand-in for the cloud fetchers' error value (plain data): what a failed call to a cloud service reports.
namespace GARTARO.C1.Cloud.Fetcher
{
    /// <summary>
    /// The error codes of the cloud services; a per-item HTTP status may stand in for one.
    /// </summary>
    public enum ErrorCode
    {
        Unknown,
        CaptureOneLiveProjectFull,
        CaptureOneLiveWriteLimitReached
    }

    /// <summary>
    /// An error of a cloud service call: its code and the service's reference for it.
    /// </summary>
    public class CloudFetcherError
    {
        /// <summary>
        /// An error without a known cause.
        /// </summary>
        public static readonly CloudFetcherError Unknown = new CloudFetcherError(ErrorCode.Unknown);

        public CloudFetcherError(ErrorCode argErrorCode)
        {
            ErrorCode = argErrorCode;
        }

        public ErrorCode ErrorCode { get; }

        /// <summary>
        /// The service's reference of the failed call, for support; empty when it gave none.
        /// </summary>
        public string ErrorRefID { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"{ErrorCode} ({ErrorRefID})";
        }
    }
}
