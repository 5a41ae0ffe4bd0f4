namespace GARTARO.C1.Core.License.Interfaces
{
    /// <summary>
    /// Reads and writes the licence file of this installation.
    /// </summary>
    public interface ILicenseFileHandler
    {
        /// <summary>
        /// The licence information held in the licence file.
        /// </summary>
        ILicenseInfo LicenseInfo { get; }

        /// <summary>
        /// Fills the activation information of <see cref="LicenseInfo"/> for the product key.
        /// </summary>
        void FillActivationInfo(string argProductKey);

        /// <summary>
        /// Writes the result of an activation to the licence file.
        /// </summary>
        void FillActivationResultInfo(string? argActivationToken, string argMaxVersion);
    }
}
