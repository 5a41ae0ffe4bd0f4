namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A catalog document, whose images are registered in its database.
    /// </summary>
    public interface ICatalogDocument
    {
        bool ImageAlreadyExistsInDatabaseBasedOnPath(string argPath, bool argIgnoreCase);
    }
}
