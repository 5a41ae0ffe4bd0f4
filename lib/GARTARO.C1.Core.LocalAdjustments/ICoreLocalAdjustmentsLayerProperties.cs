namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// The properties a local adjustments layer shows in the layer list.
    /// </summary>
    public interface ICoreLocalAdjustmentsLayerProperties
    {
        string LayerName { get; set; }

        bool LayerEnabled { get; set; }

        float LayerOpacity { get; }

        bool HasLumaMask { get; }

        LocalAdjustmentsMask.GeneratedMaskContentsType GeneratedMaskContents { get; }
    }
}
