namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// What an advanced keyboard shortcut does with its item.
    /// </summary>
    public enum AdvancedCommandGroup
    {
        ApplyStyle,
        SelectStyleBrush
    }
}
