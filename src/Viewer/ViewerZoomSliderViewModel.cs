namespace GARTARO.C1.ViewModels.Viewer
{
    /// <summary>
    /// The zoom slider of a viewer; the program creates it and hands it to the dialog that shows it.
    /// </summary>
    public class ViewerZoomSliderViewModel : ViewModelBase
    {
    }
}
