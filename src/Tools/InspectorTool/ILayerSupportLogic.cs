namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    /// <summary>
    /// Decides if a tool supports layers based on if 
    /// - workOnActive parameter in the engine is valid
    /// - the variant is writable
    /// - the global ui selection is on editable background layer
    /// </summary>
    /// <remarks>
    /// ILayerSupportLogic can be applied to IToolCommand or subcommands to configure behaviour
    /// </remarks>
    public interface ILayerSupportLogic
    {
        /// <summary>
        /// Whether an active layer is supported
        /// </summary>
        bool SupportLayers { get; }
        
        /// <summary>
        /// If the selected background layer is unlocked   
        /// </summary>
        bool CanLayerBeAdjusted();

        /// <summary>
        /// If the tool has layerSupport and CanLayerBeAdjusted can be called 
        /// </summary>
        bool CanReset();

        /// <summary>
        /// If the selected background layer is unlocked
        /// </summary>
        bool IsEditableBackgroundSelected();

        /// <summary>
        /// If the variant is not read-only
        /// </summary>
        bool IsVariantWritable();

        /// <summary>
        /// If the tool work on currently selected layer or on the base adjustments
        /// </summary>
        bool WorkOnActiveLayers();

        /// <summary>
        /// Reports whether the engine disables the tool. Interface members are public by default,
        /// so the explicit modifier changes nothing.
        /// </summary>
        public bool DisabledByEngine();
    }
}
