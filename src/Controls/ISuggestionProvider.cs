namespace GARTARO.C1.ViewModels.Controls
{
    /// <summary>
    /// Supplies suggestions to an auto-complete text box.
    /// </summary>
    public interface ISuggestionProvider
    {
    }
}
