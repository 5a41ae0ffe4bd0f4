namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;

/// <summary>
/// The application setting that applies edits to all selected images.
/// </summary>
public interface IEditAllSelectedAppSettingsBridge
{
}
