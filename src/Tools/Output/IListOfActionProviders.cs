/*
 * Returns all action providers; the annotation marks the returned sequence as never null.
 */
using System.Collections.Generic;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    public interface IListOfActionProviders
    {
        [NotNull]
        IEnumerable<IActionsProvider> GetListOfActionsProviders();
    }
}
