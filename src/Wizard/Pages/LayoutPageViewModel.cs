using System;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Wizard.Interfaces;

namespace GARTARO.C1.ViewModels.Wizard.Pages;

/// <summary>
/// Represents the wizard page where user can customize the application layout, particularly the position of the tool panels and thumbnail browser.
/// </summary>
public class LayoutPageViewModel : ViewModelBase, IWizardPage, IPagePreMainFormAction, IPagePostMainFormActions
{
    private readonly IWorkspaceUpdater m_workspaceUpdater;
    private readonly Func<bool> m_isAvailableByLicense;
    /// <summary>
    /// Both positions start at their enum defaults until the view binds a choice.
    /// </summary>
    private ToolPanelPosition m_toolPanelPosition;
    private ThumbnailBrowserPosition m_thumbnailBrowserPosition;
    private bool m_activeWorkspaceWasChanged;

    /// <inheritdoc />
    public LayoutPageViewModel(IWizardViewSettings argWizardSettings, IWorkspaceUpdater argWorkspaceUpdater, Func<bool> argIsAvailableByLicense, string argId)
    {
        WizardSettings = argWizardSettings;
        m_workspaceUpdater = argWorkspaceUpdater;
        m_isAvailableByLicense = argIsAvailableByLicense;
        Id = argId;
    }

    /// <inheritdoc />
    public IWizardViewSettings WizardSettings { get; }

    /// <inheritdoc />
    public bool GenerateStepForPage => true;

    /// <inheritdoc />
    public string Id { get; }

    /// <summary>
    /// The position of the tool panels chosen on this page. After the user is done with the wizard, this property contains their choice.
    /// </summary>
    public ToolPanelPosition ToolPanelPosition
    {
        get => m_toolPanelPosition;
        set => NotifyIfValueChanged(value, ref m_toolPanelPosition);
    }

    /// <summary>
    /// The position of the thumbnail browser chosen on this page. After the user is done with the wizard, this property contains their choice.
    /// </summary>
    public ThumbnailBrowserPosition ThumbnailBrowserPosition
    {
        get => m_thumbnailBrowserPosition;
        set => NotifyIfValueChanged(value, ref m_thumbnailBrowserPosition);
    }

    /// <inheritdoc />
    public bool IsAvailable => m_isAvailableByLicense();

    /// <inheritdoc />
    public string ActionDescription => I18N.WIZARD_LAYOUT_ACTION_DESCRIPTION;

    /// <inheritdoc />
    public void Action()
    {
        // Applied before the main form loads so the form opens with the chosen layout; the result
        // records whether anything actually changed.
        m_activeWorkspaceWasChanged = m_workspaceUpdater.UpdateActiveWorkspace(ToolPanelPosition, ThumbnailBrowserPosition);
    }

    /// <inheritdoc />
    public void PostLoadedAction(IMainFormActionsProvider argMainFormActionsProvider)
    {
        // The workspace is saved only when Action reported a change, which avoids a needless write
        // when the user kept the current layout.
        if (!m_activeWorkspaceWasChanged)
        {
            return;
        }
        m_workspaceUpdater.SaveActiveWorkspace();
    }
}
