namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A line between two groups of menu entries.
    /// </summary>
    public class SeparatorMenuItemViewModel : IMenuItemViewModel
    {
    }
}
