namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// The document the application works on.
    /// </summary>
    public interface IBriviVelDocument : ICaptureOneDocument
    {
        int SelectedLayerIndex { get; }
    }
}
