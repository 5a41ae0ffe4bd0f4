/*
 * A link holding an optional target step id and text.
 */
namespace GARTARO.C1.ViewModels.Tours.Entities.Data;

public class FlexibleTourStepLink {
    public string? StepId { get; init; }
    public string? Text { get; init; }
}
