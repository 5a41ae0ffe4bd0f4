// Stand-in for the sign-in service's id token information: plain data.
namespace GARTARO.C1.IdentityManagement.ResponseMessages
{
    /// <summary>
    /// What the id token of a signed-in user tells.
    /// </summary>
    public class IdTokenInfo
    {
        public string? ProfileId { get; init; }

        public string? CompanyLicenseKey { get; init; }

        public string? TrialLicenseKey { get; init; }

        /// <summary>
        /// The highest version of the program the licence allows.
        /// </summary>
        public string MaxVersion { get; init; } = string.Empty;
    }
}
