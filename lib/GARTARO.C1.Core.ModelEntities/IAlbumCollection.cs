namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// An album.
    /// </summary>
    public interface IAlbumCollection : ICollection
    {
    }
}
