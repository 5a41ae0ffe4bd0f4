using GARTARO.C1.Core;

namespace GARTARO.C1.Core.ModelEntities
{
    public static class DocumentExtensions
    {
        /// <summary>
        /// The primary variant of the document's selected collection; <c>null</c> without a document or a selection.
        /// </summary>
        public static IVariant? PrimaryVariantOrNull(this ICaptureOneDocument? argDocument)
        {
            return argDocument?.PrimarySelectedCollectionSelection?.PrimaryVariant;
        }
    }
}
