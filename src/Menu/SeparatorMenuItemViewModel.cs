namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A divider line between menu entries.
    /// </summary>
    public class SeparatorMenuItemViewModel : IMenuItemViewModel
    {
    }
}
