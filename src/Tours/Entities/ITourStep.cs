/*
 * One tour step: optional next, previous and close links, a width, an optional auto-advance
 * string, a step type, an optional target element with its context, and optional nudge contexts.
 * ElementContext is init-only, so it can be set only during object initialization.
 */
using GARTARO.C1.ViewModels.Tours.Entities.Data;

namespace GARTARO.C1.ViewModels.Tours.Entities
{
    public interface ITourStep
    {
        string Id { get; }
        
        FlexibleTourStepLink? Next { get; }
        
        FlexibleTourStepLink? Prev { get; }
        
        FlexibleTourStepLink? Close { get; }
        
        double Width { get; }
        
        string? AutoAdvance { get; }
        
        FlexibleTourStepType StepType { get; }
        
        string? Element { get; }
        
        FlexibleTourElementContext? ElementContext { get; init; }
        
        FlexibleTourNudgeContext[]? NudgeContexts { get; }
    }
}
