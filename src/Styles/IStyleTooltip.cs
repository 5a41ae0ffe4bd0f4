namespace GARTARO.C1.ViewModels.Styles
{
    /// <summary>
    /// The tooltip texts of a style entry.
    /// </summary>
    public interface IStyleTooltip
    {
        string ContainedSettings { get; }

        string ContainedSettingsWithoutApplyToMultipleTip { get; }

        string ActiveAndOverwrittenSettings { get; }
    }
}
