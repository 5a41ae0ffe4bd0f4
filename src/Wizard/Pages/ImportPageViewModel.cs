using System;
using System.Linq;
using System.Windows.Input;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.Wizard;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Wizard.Interfaces;

namespace GARTARO.C1.ViewModels.Wizard.Pages;

/// <summary>
/// Represents the wizard page showing options where the user can import some images, either existing ones or not.
/// </summary>
public class ImportPageViewModel : ViewModelBase, IWizardPage, IPagePreMainFormAction, IPagePostMainFormActions
{
    private readonly Func<ImportFromDiskDialogResult> m_fileDialogHelper;
    private readonly Func<bool> m_isAvailableByLicense;
    private readonly IImportDemoContentManager m_demoContentManager;

    /// <summary>
    /// Demo content is selected by default; the two import choices are kept mutually exclusive by
    /// the private setters' callers.
    /// </summary>
    private bool m_willImportDemoContent = true;
    private bool m_willImportFromDisk = false;

    /// <inheritdoc />
    public ImportPageViewModel(Action argNextAction, IWizardViewSettings argWizardSettings,
        IImportDemoContentManager argDemoContentManager, Func<ImportFromDiskDialogResult> argFileDialogHelper,
        Func<bool> argIsAvailableByLicense, string argId)
    {
        WizardSettings = argWizardSettings;
        NextCommand = new SimpleCommand(obj =>
        {
            argNextAction();
        }, true);
        m_demoContentManager = argDemoContentManager;
        ImportDemoContentCommand = new SimpleCommand(o =>
        {
            ImportDemoContent();
        }, true);
        ImportFromDiskCommand = new SimpleCommand(o =>
        {
            ImportFromDisk();
        }, true);
        m_fileDialogHelper = argFileDialogHelper;
        m_isAvailableByLicense = argIsAvailableByLicense;
        Id = argId;
    }

    /// <inheritdoc />
    public IWizardViewSettings WizardSettings { get; }

    /// <inheritdoc />
    public ICommand NextCommand { get; }

    /// <summary>
    /// Command asking the wizard to include demo content in the import options <see cref="IImportDemoContentManager"/>.
    /// </summary>
    public ICommand ImportDemoContentCommand { get; }

    /// <summary>
    /// Command asking the wizard to include files selected by the user in the file dialog in the import options.
    /// </summary>
    public ICommand ImportFromDiskCommand { get; }

    /// <inheritdoc />
    public bool GenerateStepForPage => true;

    /// <inheritdoc />
    public bool CanImportDemoContent => true;

    /// <summary>
    /// The result returned by the file dialog user used to select images for import when exiting the wizard. If user canceled by closing the dialog window in any other way than by pressing the "import" button, this will be null.
    /// </summary>
    public ImportFromDiskDialogResult FileDialogResult { get; private set; }

    /// <inheritdoc />
    public string Id { get; }

    /// <summary>
    /// Does this wizard import demo content when done.
    /// </summary>
    public bool WillImportDemoContent
    {
        get => m_willImportDemoContent;
        private set => NotifyIfValueChanged(value, ref m_willImportDemoContent);
    }

    /// <summary>
    /// Does this wizard import files selected by the user when done.
    /// </summary>
    public bool WillImportFromDisk
    {
        get => m_willImportFromDisk;
        private set => NotifyIfValueChanged(value, ref m_willImportFromDisk);
    }

    /// <inheritdoc />
    public string ActionDescription => I18N.WIZARD_IMPORT_ACTION_DESCRIPTION;

    /// <inheritdoc />
    public bool IsAvailable => m_isAvailableByLicense();

    private void ToggleDemoContent()
    {
        WillImportDemoContent = !WillImportDemoContent;
    }

    private void ImportDemoContent()
    {
        // Demo content is toggled rather than set, so pressing the command twice deselects it, and
        // either way any disk import choice is cleared.
        ToggleDemoContent();
        WillImportFromDisk = false;
    }

    private void ImportFromDisk()
    {
        // A null helper gives a null result, which falls to the else branch and still marks disk
        // import as chosen; PostLoadedAction then does nothing because no files are present.
        FileDialogResult = m_fileDialogHelper?.Invoke();
        // Only an explicit unsuccessful result clears the disk choice; in that case the demo
        // content choice is left unchanged.
        if (FileDialogResult?.Success == false)
        {
            WillImportFromDisk = false;
        }
        else
        {
            WillImportFromDisk = true;
            WillImportDemoContent = false;
        }
    }

    /// <summary>
    /// What the wizard selected for import does. This is invoked before the main form is loaded.
    /// </summary>
    public void Action()
    {
        // Runs before the main form exists, so only the demo content can be extracted here; disk
        // files need the main form and are imported in PostLoadedAction.
        if (WillImportDemoContent)
        {
            m_demoContentManager.ExtractAndSetupDemoContentToTargetLocation();
        }
    }

    /// <summary>
    /// What the wizard selected for import does. This is invoked after the main form is loaded.
    /// </summary>
    public void PostLoadedAction(IMainFormActionsProvider argMainformActionsProvider)
    {
        if (WillImportFromDisk)
        {
            // A null dialog result yields a null list, and the import is then skipped.
            System.Collections.Generic.List<string> files = FileDialogResult?.Files.ToList();
            if (files == null)
            {
                return;
            }
            argMainformActionsProvider.PerformSilentImport(files);
        }
    }
}
