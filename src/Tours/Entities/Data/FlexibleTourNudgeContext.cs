namespace GARTARO.C1.ViewModels.Tours.Entities.Data;

/// <summary>
/// A guided tour command for a tool UI element that a tour step nudges.
/// </summary>
public class FlexibleTourNudgeContext
{
}
