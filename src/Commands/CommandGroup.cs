namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// The group a command belongs to; the program creates the groups and hands them to the
    /// commands it builds.
    /// </summary>
    public class CommandGroup
    {
    }
}
