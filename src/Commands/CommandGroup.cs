namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// A group of commands. (Only what the style menus use; the full class comes with the Commands
    /// folder.)
    /// </summary>
    public class CommandGroup
    {
    }
}
