namespace GARTARO.C1.Core.StylesSupport
{
    /// <summary>
    /// Which layer a style brush paints on.
    /// </summary>
    public enum BrushStyleApplicationTarget
    {
        NewLayer,
        ExistingLayerIfItExists
    }
}
