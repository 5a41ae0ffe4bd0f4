/*
 * Panorama preview progress: idle, generating, or failed.
 */
namespace GARTARO.C1.ViewModels.Tools.Panorama
{
    public enum PreviewGenerationState
    {
        Idle,
        IsGenerating,
        PreviewFailed
    }
}
