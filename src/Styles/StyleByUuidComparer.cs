/*
 * Compares styles by UUID alone and takes hash codes from the same UUID, so styles that compare
 * equal also hash alike; the private constructor leaves Instance as the only comparer.
 */
using System.Collections.Generic;
using GARTARO.C1.Core;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public sealed class StyleByUuidComparer : IEqualityComparer<IStyle>
    {
        private StyleByUuidComparer()
        {
        }
        
        public bool Equals([CanBeNull] IStyle argX, [CanBeNull] IStyle argY)
        {
            // A null on either side counts as unequal, and so do two nulls.
            if (argX == null || argY == null)
            {
                return false;
            }

            return argX.UUID == argY.UUID;
        }

        public int GetHashCode(IStyle obj)
        {
            return obj.UUID.GetHashCode();
        }

        public static readonly StyleByUuidComparer Instance = new StyleByUuidComparer();
    }
}
