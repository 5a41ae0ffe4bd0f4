namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;

/// <summary>
/// Tells which file types are opened read-only.
/// </summary>
public interface IReadOnlyFileTypesProvider
{
}
