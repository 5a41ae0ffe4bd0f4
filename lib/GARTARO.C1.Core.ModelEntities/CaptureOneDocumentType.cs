namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// The kind of an open document.
    /// </summary>
    public enum CaptureOneDocumentType
    {
        Session,
        Catalog
    }
}
