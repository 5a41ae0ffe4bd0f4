namespace GARTARO.C1.ViewModels.Controls
{
    /// <summary>
    /// A suggestion provider whose suggestions can be updated.
    /// </summary>
    public interface IUpdateableSuggestionProvider : ISuggestionProvider
    {
    }
}
