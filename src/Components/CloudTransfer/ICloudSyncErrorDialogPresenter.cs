/*
 * Shows cloud sync error dialogs: one for a fetcher error, and others that report how many images
 * failed to download or upload.
 */
using GARTARO.AppCore;
using GARTARO.C1.Cloud.Fetcher;

namespace GARTARO.C1.ViewModels.Components.CloudTransfer
{
    public interface ICloudSyncErrorDialogPresenter
    {
        void DisplayErrorDialog(CloudFetcherError argFetcherError);
        void DisplayFailedToDownloadErrorDialog(int argFailedImagesCount);
        void DisplayFailedToUploadErrorDialog(int argFailedImagesCount);
    }
}
