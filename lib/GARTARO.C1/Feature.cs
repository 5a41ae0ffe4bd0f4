namespace GARTARO.C1
{
    /// <summary>
    /// A feature that the licence may grant.
    /// </summary>
    public enum Feature
    {
        Capture_Represents_CaptureFolder,
        ResumeCaptureSynchronisation,
        MagicBrush,
        AISelect,
        LocalAdjustments_CloneAndRepair,
        PhotoshopOutputGuides,
        WatermarkRecipes,
        IptcKeywords
    }
}
