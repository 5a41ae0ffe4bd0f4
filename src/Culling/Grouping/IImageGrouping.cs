namespace GARTARO.C1.ViewModels.Culling.Grouping
{
    /// <summary>
    /// Groups similar images for culling.
    /// </summary>
    public interface IImageGrouping
    {
    }
}
