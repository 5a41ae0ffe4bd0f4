namespace GARTARO.C1.Core.Keyword
{
    /// <summary>
    /// A keyword library of a document or shared between documents.
    /// </summary>
    public interface IKeywordLibrary
    {
        System.Guid UUID { get; }

        string Name { get; }
    }
}
