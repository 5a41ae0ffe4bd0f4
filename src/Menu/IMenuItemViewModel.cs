namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// An entry of a menu built by the view models; the view picks its template by the entry's type.
    /// </summary>
    public interface IMenuItemViewModel
    {
    }
}
