/*
 * Holds one notifying flag saying whether the access-management URL is still loading.
 */
namespace GARTARO.C1.ViewModels.Components.CaptureOneLive.ViewModels
{
    public class CaptureOneLiveAccessManagementViewModel : ViewModelBase
    {
        public bool IsURLLoading
        {
            get => m_isUrlLoading;
            set => NotifyIfValueChanged(value, ref m_isUrlLoading, "IsURLLoading");
        }

        /// <summary>
        /// Starts true, so a new instance reports loading until something sets it false.
        /// </summary>
        private bool m_isUrlLoading = true;
    }
}
