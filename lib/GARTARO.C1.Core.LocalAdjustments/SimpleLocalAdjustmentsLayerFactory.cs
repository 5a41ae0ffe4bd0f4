using System;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// Adds layers to the variant's layer collection, which puts each new layer on top and selects
    /// it. New layers take the name the callback gives; a duplicate keeps its source's name.
    /// </summary>
    public class SimpleLocalAdjustmentsLayerFactory : ILocalAdjustmentsLayerFactory
    {
        private readonly Func<string> m_getNewLayerName;

        public SimpleLocalAdjustmentsLayerFactory(Func<string> argGetNewLayerName)
        {
            m_getNewLayerName = argGetNewLayerName;
        }

        public bool TryAddLayer(IVariant argVariant, CoreCloneMethod argCloneMethod, bool argFilled = false)
        {
            if (argVariant.LocalAdjustmentsLayers is not { } layers) return false;
            var layer = new CoreLocalAdjustmentsLayer(m_getNewLayerName(), argCloneMethod, argVariant: argVariant);
            if (!layers.Add(layer, argVariant.Image)) return false;
            if (argFilled) layer.FillMask(argVariant, null);
            return true;
        }

        /// <summary>
        /// A filled adjustment layer: like the background, it covers the whole image.
        /// </summary>
        public bool TryAddLayerFromBackground(IVariant argVariant)
        {
            return TryAddLayer(argVariant, CoreCloneMethod.Adjustment, argFilled: true);
        }

        /// <summary>
        /// Copies the selected layer with its mask; false when the background is selected.
        /// </summary>
        public bool TryDuplicateLayer(IVariant argVariant)
        {
            if (argVariant.LocalAdjustmentsLayers is not { } layers) return false;
            int selectedIndex = layers.SelectedLayerIndex;
            if (selectedIndex < 0 || selectedIndex >= layers.Count) return false;

            CoreLocalAdjustmentsLayer source = layers[selectedIndex];
            var copy = new CoreLocalAdjustmentsLayer(source.LayerName, source.Method, source.LayerOpacity, argVariant)
            {
                LayerEnabled = source.LayerEnabled
            };
            if (!layers.Add(copy, argVariant.Image)) return false;
            copy.CopyMaskFromOtherAdjustmentLayer(source, argVariant);
            return true;
        }
    }
}
