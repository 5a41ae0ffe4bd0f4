namespace GARTARO.C1.ViewModels.CaptureHandling.ViewModels
{
    // Imported by the live popup view model, which uses none of its types; declared so that the import resolves.
}
