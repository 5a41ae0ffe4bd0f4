namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// An open document of the application.
    /// </summary>
    public interface IBriviVelDocument : ICaptureOneDocument
    {
        int SelectedLayerIndex { get; }
    }
}
