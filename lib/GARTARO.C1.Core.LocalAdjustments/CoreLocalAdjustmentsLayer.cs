using System.ComponentModel;
using GARTARO.C1.Common;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// A local adjustment layer of a variant. It carries its own adjustment values, so the tools
    /// write to it as they would to the variant.
    /// </summary>
    public abstract class CoreLocalAdjustmentsLayer : ICoreVariant
    {
        public abstract event PropertyChangedEventHandler? PropertyChanged;

        public abstract ICoreImage? CoreImage { get; }

        public abstract IVariantSettings Settings { get; }

        public abstract bool TryGetValue<T>(string argPropertyName, out T argValue);

        public abstract ILocalAdjustmentsLayerCollection LocalAdjustmentsLayers { get; }

        public abstract T GetValue<T>(string argPropertyName);

        public abstract void SetValue<T>(string argPropertyName, T argValue);

        public abstract IUndoManager UndoManager { get; }

        public abstract ColorRGB CalculatedDehazeColor { get; }

        public abstract ColorRGB DehazeColor { get; set; }

        public abstract ICaptureOneDocument? Document { get; }

        public abstract CoProcessingEngine ProcessingEngine { get; }
    }
}
