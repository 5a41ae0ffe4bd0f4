/*
 * Shared tooltip that returns an empty string for all three texts; the private constructor leaves
 * Instance as the only object, which the remove menu item reuses.
 */
namespace GARTARO.C1.ViewModels.Styles
{
    public sealed class EmptyStyleToolTip : IStyleTooltip
    {
        private static readonly string c_emptyToolTip = string.Empty;

        private EmptyStyleToolTip()
        {            
        }
        
        public string ContainedSettings => c_emptyToolTip;

        public string ContainedSettingsWithoutApplyToMultipleTip => c_emptyToolTip;

        public string ActiveAndOverwrittenSettings => c_emptyToolTip;

        public static EmptyStyleToolTip Instance = new EmptyStyleToolTip();
    }
}
