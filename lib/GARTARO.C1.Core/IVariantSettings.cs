/*
 * Reaches a variant's adjustment settings: default values by property name, the local adjustment
 * layers, and a deep copy or replacement of the model-core representation.
 */
using System.Collections.Generic;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// The adjustment settings of a variant.
    /// </summary>
    public interface IVariantSettings
    {
        T GetDefaultValue<T>(string argPropertyName);

        ILocalAdjustmentsLayerCollection LocalAdjustmentsLayers { get; }

        McVariantManagedHandle GetMcVariantDeepCopy();

        /// <summary>
        /// Takes the keys that the new representation changes, plus flags that choose whether an
        /// undo step is recorded and whether listeners are notified.
        /// </summary>
        void SetMcRepresentation(McVariantManagedHandle argMcRepresentation, IEnumerable<string> argModifiedKeys, bool argCreateUndo, bool argNotify);

        void DisableUndo();

        void EnableUndo();
    }
}
