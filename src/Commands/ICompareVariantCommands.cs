/*
 * Groups the commands that set, clear or toggle the compare variant.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface ICompareVariantCommands : ICommands
{
    Command SetCompare { get; }
    Command ClearCompare { get; }
    Command ToggleCompare { get; }
}
