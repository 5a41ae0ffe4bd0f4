// Stand-in for the sign-in service's response message: plain data.
namespace GARTARO.C1.IdentityManagement.ResponseMessages
{
    /// <summary>
    /// The answer of the sign-in service to a request.
    /// </summary>
    public class IdentityResponse
    {
        public IdentityResponse(bool argSuccess, IdTokenInfo? argTokenInfo)
        {
            Success = argSuccess;
            TokenInfo = argTokenInfo;
        }

        /// <summary>
        /// Did the service grant the request.
        /// </summary>
        public bool Success { get; }

        /// <summary>
        /// The user's token information, when the service sent one.
        /// </summary>
        public IdTokenInfo? TokenInfo { get; }
    }
}
