// Stand-in for the sign-in service's error message: plain data.
namespace GARTARO.C1.IdentityManagement.ResponseMessages
{
    /// <summary>
    /// An error reported by the sign-in service.
    /// </summary>
    public class IdentityErrorInfo
    {
        public IdentityResponseCode ActivationResponseCode { get; init; }

        public string? CorrelationId { get; init; }

        public string? MsalErrorCode { get; init; }
    }
}
