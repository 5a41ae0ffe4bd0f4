namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A smart album, filled by its search rules.
    /// </summary>
    public interface ISmartCollection : ICollection
    {
    }
}
