namespace GARTARO.C1.ViewModels.Tours.Entities.Data;

/// <summary>
/// The context of the UI element that a tour step points to.
/// </summary>
public class FlexibleTourElementContext
{
}
