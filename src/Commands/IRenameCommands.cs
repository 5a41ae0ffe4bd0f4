namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// RenameImages and BatchRenameImages are IEditMultipleCommand, so they can act on the whole
/// selection.
/// </summary>
public interface IRenameCommands : ICommands
{
    IEditMultipleCommand RenameImages { get; }
    IEditMultipleCommand BatchRenameImages { get; }
}
