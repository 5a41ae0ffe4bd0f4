using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Wizard.Interfaces;

namespace GARTARO.C1.ViewModels.Wizard;

/// <summary>
/// Used to define what parts of the wizard view should be visible.
/// </summary>
public class WizardViewSettingsViewModel : ViewModelBase, IWizardViewSettings
{
    /// <summary>
    /// All six flags start false, so a view bound to a freshly built instance shows no navigation
    /// bar, no steps and no move buttons until a page sets them.
    /// </summary>
    private bool m_showNavigationBar;
    private bool m_showSteps;
    private bool m_showMoveForward;
    private bool m_showMoveBack;
    private bool m_canMoveForward;
    private bool m_canMoveBack;

    /// <inheritdoc />
    public bool ShowNavigationBar
    {
        get => m_showNavigationBar;
        // NotifyIfValueChanged raises a change only when the value differs, so repeated writes of
        // the same flag cause no extra UI updates.
        set => NotifyIfValueChanged(value, ref m_showNavigationBar);
    }

    /// <inheritdoc />
    public bool ShowSteps
    {
        get => m_showSteps;
        set => NotifyIfValueChanged(value, ref m_showSteps);
    }

    /// <inheritdoc />
    public bool ShowMoveForward
    {
        get => m_showMoveForward;
        set => NotifyIfValueChanged(value, ref m_showMoveForward);
    }

    /// <inheritdoc />
    public bool ShowMoveBack
    {
        get => m_showMoveBack;
        set => NotifyIfValueChanged(value, ref m_showMoveBack);
    }

    /// <inheritdoc />
    public bool CanMoveForward
    {
        get => m_canMoveForward;
        set => NotifyIfValueChanged(value, ref m_canMoveForward);
    }

    /// <inheritdoc />
    public bool CanMoveBack
    {
        get => m_canMoveBack;
        set => NotifyIfValueChanged(value, ref m_canMoveBack);
    }

    /// <summary>
    /// The settings used to show visibility of different wizard UI elements. This class is an empty default version.
    /// </summary>
    public WizardViewSettingsViewModel()
    {
    }
}  
