using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core.Selection.Navigators
{
    /// <summary>
    /// Finds the variant a number of steps away from a collection's primary variant.
    /// </summary>
    public interface ISelectionNavigator
    {
        /// <returns>The variant (null in an empty collection), its index, and whether it is the
        /// first or last variant.</returns>
        (IVariant? Variant, int Index, bool IsStartOrEnd) PredictNavigateToNextPrimaryVariant(ISimpleCollection argCollection, int argStepCount);
    }
}
