/*
 * Exposes the browser's filter and search commands as one command group.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface IBrowserSearchFilterCommands : ICommands
{
    Command Filter { get; }
    Command Search { get; }
}
