namespace GARTARO.C1.ViewModels.Tools.InspectorTool.LayerSupport
{
    /// <summary>
    /// Layer support of a tool that does not work on a variant: it supports no layers, and layers
    /// never stop it from being adjusted or reset.
    /// </summary>
    public sealed class NoVariantLayerSupportLogic : ILayerSupportLogic
    {
        public static ILayerSupportLogic Instance { get; } = new NoVariantLayerSupportLogic();

        private NoVariantLayerSupportLogic()
        {
        }

        public bool SupportLayers => false;

        public bool CanLayerBeAdjusted() => true;

        public bool CanReset() => true;

        public bool IsEditableBackgroundSelected() => true;

        public bool IsVariantWritable() => true;

        public bool WorkOnActiveLayers() => false;

        public bool DisabledByEngine() => false;
    }
}
