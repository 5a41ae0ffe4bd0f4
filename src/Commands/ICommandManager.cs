using GARTARO.C1.Core.Interfaces.Commands;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// Interface for a mini command manager that manages a collection of commands
/// where each TToolstripItem has a command.
/// </summary>
/// <typeparam name="TToolStripItem"></typeparam>
public interface ICommandManager<TToolStripItem>
{
    /// <summary>
    /// Returns the specified command.
    /// </summary>
    /// <param name="argItem"></param>
    /// <returns></returns>
    Command? GetCommand(TToolStripItem argItem);

    /// <summary>
    /// Sets the command for the specified item. 
    /// </summary>
    /// <param name="argItem"></param>
    /// <param name="argCommand"></param>
    void SetCommand(TToolStripItem argItem, [NotNull]Command argCommand);
}
