namespace GARTARO.C1.ViewModels.Tours.Presentation
{
    /// <summary>
    /// Something a tour can bring into view before it points at it.
    /// </summary>
    public interface IActivatable
    {
        void Activate();
    }
}
