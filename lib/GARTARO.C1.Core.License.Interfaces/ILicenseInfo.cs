namespace GARTARO.C1.Core.License.Interfaces
{
    /// <summary>
    /// The licence information of the licence file that an activation request carries.
    /// </summary>
    public interface ILicenseInfo
    {
        string CompanyProductKey { get; }

        string RegistrationKey { get; }

        string Email { get; }

        string ActivationToken { get; }

        string ComputerName { get; }

        string ProfileID { get; }

        string ProductKey { get; }

        string HardwareId { get; }
    }
}
