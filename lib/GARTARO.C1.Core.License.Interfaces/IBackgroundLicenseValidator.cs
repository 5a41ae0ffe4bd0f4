namespace GARTARO.C1.Core.License.Interfaces
{
    /// <summary>
    /// Validates the licence in the background while the application runs.
    /// </summary>
    public interface IBackgroundLicenseValidator
    {
        /// <summary>
        /// True once the licence has been validated.
        /// </summary>
        bool LicenseValidated { get; }
    }
}
