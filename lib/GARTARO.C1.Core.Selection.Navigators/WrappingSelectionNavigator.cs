using System.Linq;
using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core.Selection.Navigators
{
    /// <summary>
    /// Steps past either end of the collection continue at the other end. Without a primary
    /// variant a forward step starts at the first variant and a backward step at the last.
    /// </summary>
    public class WrappingSelectionNavigator : ISelectionNavigator
    {
        public (IVariant? Variant, int Index, bool IsStartOrEnd) PredictNavigateToNextPrimaryVariant(ISimpleCollection argCollection, int argStepCount)
        {
            var variants = argCollection.GetAllFilteredVariants().ToList();
            int count = variants.Count;
            if (count == 0)
            {
                return (null, -1, false);
            }

            int current = -1;
            for (int i = 0; i < count; i++)
            {
                if (ReferenceEquals(variants[i], argCollection.PrimaryVariant))
                {
                    current = i;
                    break;
                }
            }

            int next = current < 0
                ? (argStepCount >= 0 ? 0 : count - 1)
                : ((current + argStepCount) % count + count) % count;
            return (variants[next], next, next == 0 || next == count - 1);
        }
    }
}
