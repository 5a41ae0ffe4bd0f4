using GARTARO.C1.ViewModels.Tours.Entities.Data.V4;
using System;

namespace GARTARO.C1.ViewModels.Tours.Entities.Data;

/// <summary>
/// One flat record serves every step type; each group of members below applies only to the step
/// types named above it, and the rest stay at their defaults.
/// </summary>
public class FlexibleTourStep : ITourStep, ITourStepBubble, ITourStepCard, ITourStepWelcome, ITourStepDownload, ITourStepFeedback
{
    // Generic
    public string Id { get; init; } = string.Empty;
    /// <summary>
    /// Next, Prev and Close point to other steps by StepId; null means that control has no target.
    /// </summary>
    public FlexibleTourStepLink? Next { get; init; }
    public FlexibleTourStepLink? Prev { get; init; }
    public FlexibleTourStepLink? Close { get; init; }

    // Bubble, Card, Download, Feedback, or Welcome
    public FlexibleTourStepType StepType { get; init; }

    // If element is null, a non-element tour step will be shown.
    public string? Element { get; init; }
    /// <summary>
    /// Read together with Element; with no element there is nothing for this context to refer to.
    /// </summary>
    public FlexibleTourElementContext? ElementContext { get; init; }

    // Only tries to deliver guided tour command to the first found tool UI element that has the exact same Automation Id.
    // Add specific Automation Ids to tool UI elements to target them and avoid delivering guided tour command to multiple elements.
    public FlexibleTourNudgeContext[]? NudgeContexts { get; init; }

    // Card, Download, or Feedback
    public string? CoverImage { get; init; }

    // Card, Download, Feedback, or Welcome
    public string? Title { get; init; }

    // Card, Download, Feedback, or Welcome
    public string? Description { get; init; }

    // Card
    public string? TutorialUrl { get; init; }
    public string? HelpUrl { get; init; }
    public FlexibleTourStepLink? Skip { get; init; }
    public FlexibleTourStepLink? MaybeLater { get; init; }
    public string? ContentUrl { get; init; }
    public FlexibleTourCardPosition Position { get; init; }
    /// <summary>
    /// Card width defaults to 240 when the step data leaves it out.
    /// </summary>
    public double Width { get; init; } = 240;

    /// <summary>
    /// Defaults to an empty string, so code that reads it must treat empty, not only null, as
    /// unset.
    /// </summary>
    public string? AutoAdvance { get; init; } = "";
    public double WebHeight { get; init; }

    // Download, Feedback, or Welcome
    public Uri[]? ResourceDownloadUrls { get; init; } = [];

    // Download
    public string? FileToSelect { get; init; } = string.Empty;
}
