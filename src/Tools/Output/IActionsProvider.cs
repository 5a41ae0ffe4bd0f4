/*
 * A named source that supplies its user actions asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    public interface IActionsProvider
    {
        string DisplayName { get; }
        Task<IEnumerable<IUserAction>> GetActions();
    }
}
