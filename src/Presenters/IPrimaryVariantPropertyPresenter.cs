namespace GARTARO.C1.ViewModels.Presenters
{
    /// <summary>
    /// Presents one property of the primary variant.
    /// </summary>
    public interface IPrimaryVariantPropertyPresenter<T>
    {
    }
}
