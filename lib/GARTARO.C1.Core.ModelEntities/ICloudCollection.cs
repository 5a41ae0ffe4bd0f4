namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A collection kept in the cloud.
    /// </summary>
    public interface ICloudCollection : ICollection
    {
    }
}
