/*
 * Describes a variant to the image core by combining change notification and a document link with
 * its image, settings, undo history and processing engine. Adjustment values are read and written
 * by property name through generic accessors.
 */
using System.ComponentModel;
using GARTARO.C1.Common;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.ModelCoreWrapper;
using GARTARO.C1.Core.LocalAdjustments;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// A variant as the image core sees it: its image and its adjustment values.
    /// </summary>
    public interface ICoreVariant : INotifyPropertyChanged, IDocumentProvider
    {
        ICoreImage? CoreImage { get; }

        IVariantSettings Settings { get; }

        bool TryGetValue<T>(string argPropertyName, out T argValue);

        /// <summary>
        /// This one is settable, while IVariantSettings exposes its layers read-only.
        /// </summary>
        ILocalAdjustmentsLayerCollection LocalAdjustmentsLayers { get; set; }

        T GetValue<T>(string argPropertyName);

        void SetValue<T>(string argPropertyName, T argValue);

        IUndoManager UndoManager { get; }

        /// <summary>
        /// Kept apart from the settable DehazeColor, so the calculated colour and the chosen colour
        /// are separate values.
        /// </summary>
        ColorRGB CalculatedDehazeColor { get; }

        ColorRGB DehazeColor { get; set; }

        CoProcessingEngine ProcessingEngine { get; }
    }
}
