// Stand-in for the sign-in service's error codes: a plain enum.
namespace GARTARO.C1.IdentityManagement.ResponseMessages
{
    /// <summary>
    /// An error code of the sign-in service.
    /// </summary>
    public enum IdentityResponseCode
    {
        /// <summary>
        /// The account signed in belongs to another activation profile.
        /// </summary>
        C511,
    }
}
