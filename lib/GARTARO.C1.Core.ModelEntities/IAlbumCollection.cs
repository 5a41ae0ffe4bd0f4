namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// An album: a collection the user fills by hand.
    /// </summary>
    public interface IAlbumCollection : ICollection
    {
    }
}
