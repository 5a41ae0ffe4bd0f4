namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A collection of recent imports or captures.
    /// </summary>
    public interface IRecentCollection : ICollection
    {
    }
}
