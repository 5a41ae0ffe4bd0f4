namespace GARTARO.C1.Common.ColorProfiles
{
    /// <summary>
    /// How colours outside the destination profile's gamut are mapped into it.
    /// </summary>
    public enum RenderingIntentEnum
    {
        Perceptual_Intent,
    }
}
