namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A project: a collection that groups albums.
    /// </summary>
    public interface IProjectCollection : ICollection
    {
    }
}
