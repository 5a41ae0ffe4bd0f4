namespace GARTARO.C1
{
    /// <summary>
    /// The features a licence can grant.
    /// </summary>
    public enum Feature
    {
        MagicBrush,
        AISelect,
        LocalAdjustments_CloneAndRepair
    }
}
