namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A smart album: a collection filled by a search.
    /// </summary>
    public interface ISmartCollection : ICollection
    {
    }
}
