/*
 * Groups the browser zoom commands: five fixed sizes from XS to XL, plus stepwise increase and
 * decrease.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface IBrowserZoomCommands : ICommands
{
    Command BrowserZoomXS { get; }
    Command BrowserZoomS { get; }
    Command BrowserZoomM { get; }
    Command BrowserZoomL { get; }
    Command BrowserZoomXL { get; }
    Command IncreaseBrowserZoom { get; }
    Command DecreaseBrowserZoom { get; }
}
