using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core.Selection.Manipulators
{
    /// <summary>
    /// Changes a collection's selection for a chosen variant.
    /// </summary>
    public interface ISelectionManipulator
    {
        /// <returns>Whether the selection or its primary variant changed.</returns>
        bool UpdateSelection(ISimpleCollection argCollection, IVariant argVariant, VariantSelectionMode argSelectionMode);
    }
}
