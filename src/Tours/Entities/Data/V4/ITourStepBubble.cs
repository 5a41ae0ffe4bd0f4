namespace GARTARO.C1.ViewModels.Tours.Entities.Data.V4;

/// <summary>
/// A tour step shown as a bubble.
/// </summary>
public interface ITourStepBubble
{
}
