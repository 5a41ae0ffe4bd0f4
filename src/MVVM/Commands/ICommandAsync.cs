using System.Threading.Tasks;

namespace GARTARO.C1.ViewModels.MVVM.Commands
{
    /// <summary>
    /// A command whose execution can be awaited.
    /// </summary>
    public interface ICommandAsync
    {
        Task ExecuteAsync();
    }
}
