// Stand-in for the sign-in service's activation request message: plain data.
namespace GARTARO.C1.IdentityManagement
{
    /// <summary>
    /// A request to activate a licence on this computer.
    /// </summary>
    public class ActivationRequest
    {
        public ActivationRequest(string argRegistrationKey, string argEmail, string argActivationToken, string argComputerName,
            string argProfileId, string argClientVersion, string argProductKey, string argHardwareId)
        {
            RegistrationKey = argRegistrationKey;
            Email = argEmail;
            ActivationToken = argActivationToken;
            ComputerName = argComputerName;
            ProfileId = argProfileId;
            ClientVersion = argClientVersion;
            ProductKey = argProductKey;
            HardwareId = argHardwareId;
        }

        public string RegistrationKey { get; }

        public string Email { get; }

        public string ActivationToken { get; }

        public string ComputerName { get; }

        public string ProfileId { get; }

        public string ClientVersion { get; }

        public string ProductKey { get; }

        public string HardwareId { get; }
    }
}
