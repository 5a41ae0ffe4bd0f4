namespace GARTARO.C1.Core.Wizard
{
    /// <summary>
    /// Sets up the demo content that the onboarding wizard can import.
    /// </summary>
    public interface IImportDemoContentManager
    {
        /// <summary>
        /// Extracts the demo content to its target location and sets it up for import.
        /// </summary>
        void ExtractAndSetupDemoContentToTargetLocation();
    }
}
