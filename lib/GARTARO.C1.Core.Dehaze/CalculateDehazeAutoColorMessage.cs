namespace GARTARO.C1.Core.Dehaze
{
    /// <summary>
    /// Asks the image core, through the document's bus, to calculate the haze colour of a variant
    /// (or of one of its layers; -1 for the variant itself).
    /// </summary>
    public class CalculateDehazeAutoColorMessage
    {
        public CalculateDehazeAutoColorMessage(ICoreVariant argVariant, int argLayerIndex, int argLayerIndexIgnoringDisabledLayers, bool argRecalculate)
        {
            Variant = argVariant;
            LayerIndex = argLayerIndex;
            LayerIndexIgnoringDisabledLayers = argLayerIndexIgnoringDisabledLayers;
            Recalculate = argRecalculate;
        }

        public ICoreVariant Variant { get; }

        public int LayerIndex { get; }

        public int LayerIndexIgnoringDisabledLayers { get; }

        public bool Recalculate { get; }
    }
}
