/*
 * Two message types that each carry one guided tour target id, fixed at construction.
 */
namespace GARTARO.C1.ViewModels.Tools;

public class ToolTabSelectedMessage(string argTourTargetId)
{
    public string GuidedTourTargetId { get; } = argTourTargetId;
}

public class ToolUncollapsedMessage(string argTourTargetId)
{
    public string GuidedTourTargetId { get; } = argTourTargetId;
}
