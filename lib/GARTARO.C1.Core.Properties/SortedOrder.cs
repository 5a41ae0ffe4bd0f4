namespace GARTARO.C1.Core.Properties
{
    /// <summary>
    /// The property a collection's variants are sorted by.
    /// </summary>
    public enum SortedOrder
    {
    }
}
