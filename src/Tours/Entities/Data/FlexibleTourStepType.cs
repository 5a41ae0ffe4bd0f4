namespace GARTARO.C1.ViewModels.Tours.Entities.Data;

/// <summary>
/// The kind of a tour step, which decides how the step is shown.
/// </summary>
public enum FlexibleTourStepType
{
    Bubble,
    Card,
    Download,
    Feedback,
    Welcome,
}
