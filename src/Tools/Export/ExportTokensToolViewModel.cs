namespace GARTARO.C1.ViewModels.Tools.Export {
    using System;
    using System.Windows.Input;

    using DestinationNaming;

    using GARTARO.C1.ViewModels.MVVM.Commands;

    /// <summary>
    /// Export tokens Tool ViewModel
    /// </summary>
    public class ExportTokensToolViewModel : ToolContentViewModelBase {
        private INamingManager m_jobNameTokenNamingManager;
        private INamingManager m_subfolderTokenNamingManager;

        #region Constructor

        /// <summary>
        /// Construct a new instance of the <see cref="ExportTokensToolViewModel" />
        /// </summary>
        /// <param name="argShowFormatEditor">Format editor callback</param>
        public ExportTokensToolViewModel(Action<INamingManager> argShowFormatEditor) {
            // Each command does nothing while its naming manager is unset, so the callback never
            // receives null.
            FormatJobnameCommand = new SimpleCommand(
                _ => {
                    if (JobNameTokenNamingManager != null) {
                        argShowFormatEditor(JobNameTokenNamingManager);
                    }
                },
                true);

            FormatSubfolderCommand = new SimpleCommand(
                _ => {
                    if (SubfolderTokenNamingManager != null) {
                        argShowFormatEditor(SubfolderTokenNamingManager);
                    }
                },
                true);
        }
        #endregion
        #region Properties

        /// <summary>
        /// This command can invoke the format image name dialog
        /// </summary>
        public ICommand FormatJobnameCommand {
            get; private set;
        }

        /// <summary>
        /// This command can invoke the format subfolder dialog
        /// </summary>
        public ICommand FormatSubfolderCommand {
            get; private set;
        }

        /// <summary>
        /// Naming manager
        /// Used when user formats the job name string
        /// </summary>
        public INamingManager JobNameTokenNamingManager {
            get {
                return m_jobNameTokenNamingManager;
            }

            set {
                NotifyIfValueChanged(value, ref m_jobNameTokenNamingManager);
            }
        }

        /// <summary>
        /// Naming manager
        /// Used when user format subfolder path
        /// </summary>
        public INamingManager SubfolderTokenNamingManager {
            get {
                return m_subfolderTokenNamingManager;
            }

            set {
                NotifyIfValueChanged(value, ref m_subfolderTokenNamingManager);
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Reset to default
        /// </summary>
        public void Reset() {
            // Each manager is reset on its own; a missing one is skipped.
            JobNameTokenNamingManager?.ResetSettings();
            SubfolderTokenNamingManager?.ResetSettings();
        }
        #endregion
    }
}
