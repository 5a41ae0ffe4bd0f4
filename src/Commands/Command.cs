namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// An application command, shown in menus with its shortcut.
/// </summary>
public class Command
{
}
