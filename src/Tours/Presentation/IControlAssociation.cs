namespace GARTARO.C1.ViewModels.Tours.Presentation
{
    /// <summary>
    /// A view model whose controls a tour can point at.
    /// </summary>
    public interface IControlAssociation
    {
        IElementAssociation AssociatedElements { get; }
    }
}
