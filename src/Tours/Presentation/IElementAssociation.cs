namespace GARTARO.C1.ViewModels.Tours.Presentation
{
    /// <summary>
    /// The user interface elements associated with a view model.
    /// </summary>
    public interface IElementAssociation
    {
    }
}
