namespace GARTARO.C1.ViewModels.Commands;

/// <summary>
/// Use this interface instead of referencing the viewer zoom commands directly. The default commands will then be injected through the constructor.
/// This provides enough flexibility to be able to change the zoom commands in the viewer window without changing the viewer window itself. 
/// </summary>
public interface IViewerZoomCommands : ICommands
{
    /// <summary>
    /// The fixed zoom levels below double each time, from 100 to 1600 percent.
    /// </summary>
    Command ViewerZoomIn { get; }
    Command ViewerZoomOut { get; }
    Command ViewerZoomToFit { get; }
    Command ViewerZoomTo100Percent { get; }

    Command ViewerZoomTo200Percent { get; }

    Command ViewerZoomTo400Percent { get; }

    Command ViewerZoomTo800Percent { get; }

    Command ViewerZoomTo1600Percent { get; }

    /// <summary>
    /// Fast steps change zoom by larger increments than ZoomIn and ZoomOut.
    /// </summary>
    Command ViewerZoomIncreaseFast { get; }

    Command ViewerZoomDecreaseFast { get; }
}
