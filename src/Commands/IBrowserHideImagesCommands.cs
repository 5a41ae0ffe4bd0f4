/*
 * Groups the browser commands that hide images by file type: JPG, PNG, processed TIFF, raw and
 * movie files.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface IBrowserHideImagesCommands : ICommands
{
    Command HideJPGFiles { get; }
    Command HidePNGFiles { get; }
    Command HideProcessedTIFFFiles { get; }
    Command HideRawFiles { get; }
    Command HideMovieFiles { get; }
}
