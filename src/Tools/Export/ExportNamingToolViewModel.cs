/*
 * Runs the export file-naming panel. It holds the selected destination's naming settings, lets the
 * user edit the filename pattern, and shows a live Sample of the resulting file name. The
 * destination follows the document manager's selection-changed event and falls back to default
 * settings when nothing is selected. The filename pattern is copied into the naming manager's
 * TokenNameRepresentation. Changes to the collection's primary variant, the naming manager's
 * tokens, the destination's file settings or the counter all lead to UpdateSample, which rebuilds
 * the text through GetSampleText. Dispose detaches every subscription, including the one ordinary
 * event on the selected destination.
 */
namespace GARTARO.C1.ViewModels.Tools.Export {
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using DestinationNaming;

    using GARTARO.C1.Common.DestinationNaming;
    using GARTARO.C1.Core;
    using GARTARO.C1.Core.DestinationProcessing;
    using GARTARO.C1.Core.Interfaces;
    using GARTARO.C1.Core.ModelEntities;
    using GARTARO.C1.Framework.TestFrameworkServiceLocator;
    using GARTARO.C1.ViewModels.MVVM.Commands;
    using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;

    /// <summary>
    /// Export naming tool view model
    /// </summary>
    [TestFrameworkServiceLocatable(false, true)]
    public class ExportNamingToolViewModel : ToolContentViewModelBase, IDisposable {
        /// <summary>
        /// Default settings used whenever no destination is selected, so SelectedDestination,
        /// Filename and the destination's PropertyChanged subscription never work on null.
        /// </summary>
        private readonly IPathProcessingSettings m_fallbackSettings = new DefaultOutputDestinationSettings();
        private string m_sample = string.Empty;
        /// <summary>
        /// Starts as the fallback, and the SelectedDestination setter turns null into the fallback,
        /// so after construction this is never null.
        /// </summary>
        private IPathProcessingSettings m_selectedDestination;
        private IDestinationDocumentManager m_destinationDocumentManager;

        #region Constructor

        /// <summary>
        /// Construct a new instance of <see cref="ExportNamingToolViewModel" />
        /// </summary>
        /// <param name="argCounterValueEditor">Edit counter value via the Edit Counter dialog</param>
        /// <param name="argCollection">Collection</param>
        /// <param name="argDestinationDocumentManager">Destination document manager</param>
        /// <param name="argNamingManager">Naming manager</param>
        /// <param name="argTokenEditor">Edit tokens via the Edit Counter dialog</param>
        public ExportNamingToolViewModel(
            ISimpleCollection argCollection,
            IDestinationDocumentManager argDestinationDocumentManager,
            INamingManager argNamingManager,
            ICounterValueEditor argCounterValueEditor,
            ITokenEditor argTokenEditor) {
            // Must run before anything else: the SelectedDestination setter at the end of the
            // constructor first unsubscribes from the current value, which would throw on null.
            m_selectedDestination = m_fallbackSettings;

            m_collection = argCollection;
            m_destinationDocumentManager = argDestinationDocumentManager;
            // Assigning through the property subscribes to token changes and computes a first
            // sample. Collection and the document manager are already assigned above, so
            // GetSampleText can use them.
            NamingManager = argNamingManager;
            CounterValueEditor = argCounterValueEditor;
            TokenEditor = argTokenEditor;

            if (Collection != null) {
                // The field is set directly above, so this is the one subscription to the
                // collection.
                PropertyChangedEventManager.AddHandler(Collection, CollectionPrimaryVariantChanged, nameof(Collection.PrimaryVariant));
            }

            if (m_destinationDocumentManager != null) {
                // The weak event manager holds this view model weakly, so the document manager
                // does not keep it alive through this subscription.
                WeakEventManager<IDestinationDocumentManager, SelectedDestinationChangedArgs>.AddHandler(m_destinationDocumentManager, nameof(m_destinationDocumentManager.SelectedDestinationChanged), OnSelectedDestinationChanged);
                // Assigning through the property attaches the destination's PropertyChanged
                // handler and rebuilds the sample.
                SelectedDestination = m_destinationDocumentManager.SelectedDestination;
            }

            FormatCommand = new SimpleCommand(FormatCommandExecute, true);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Format command
        /// </summary>
        public ICommand FormatCommand { get; }

        /// <summary>
        /// Parent collection
        /// </summary>
        public ISimpleCollection Collection {
            get {
                return m_collection;
            }

            set {
                // A null collection is ignored, so the previous collection and its subscription
                // stay in place.
                if (value != null) {
                    PropertyChangedEventManager.RemoveHandler(m_collection, CollectionPrimaryVariantChanged, nameof(m_collection.PrimaryVariant));
                    m_collection = value;
                    PropertyChangedEventManager.AddHandler(m_collection, CollectionPrimaryVariantChanged, nameof(m_collection.PrimaryVariant));
                    // An empty property name tells bindings that every property may have changed.
                    OnPropertyChanged(string.Empty);
                    UpdateSample();
                }
            }
        }

        /// <summary>
        /// Naming manager
        /// </summary>
        public INamingManager NamingManager {
            get {
                return m_namingManager;
            }
            set {
                // The old subscription is removed first, so a replaced manager no longer refreshes
                // this sample. Unlike Collection, a null manager is accepted and leaves no
                // subscription.
                if (m_namingManager != null) {
                    PropertyChangedEventManager.RemoveHandler(m_namingManager, OnNamingManagerTokensChanged, nameof(NamingManager.TokenNameRepresentation));
                }

                m_namingManager = value;

                if (m_namingManager != null) {
                    PropertyChangedEventManager.AddHandler(m_namingManager, OnNamingManagerTokensChanged, nameof(NamingManager.TokenNameRepresentation));
                }

                OnPropertyChanged(string.Empty);
                UpdateSample();
            }
        }

        /// <summary>
        /// Naming manager token representation changed handler
        /// </summary>
        private void OnNamingManagerTokensChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            UpdateSample();
        }

        /// <summary>
        /// Enter edit counter value via the Edit Counter dialog
        /// </summary>
        public ICounterValueEditor CounterValueEditor { get; set; }

        /// <summary>
        /// Token editor used to edit <see cref="IToken" />
        /// </summary>
        public ITokenEditor TokenEditor {
            get {
                return m_tokenEditor;
            }
            set {
                m_tokenEditor = value;
            }
        }
        private ITokenEditor m_tokenEditor;
        private ISimpleCollection m_collection;
        private INamingManager m_namingManager;

        /// <summary>
        /// Selected destination
        /// </summary>
        public IPathProcessingSettings SelectedDestination {
            get {
                return m_selectedDestination;
            }
            set {
                // This is an ordinary event holding a strong reference to this view model. It must
                // be detached from the old destination before switching, and Dispose detaches the
                // last one.
                m_selectedDestination.PropertyChanged -= OnSelectedDestinationPropertyChanged;
                // Null is replaced by the fallback settings, so clearing the selection keeps a
                // valid object to bind to.
                m_selectedDestination = value ?? m_fallbackSettings;
                m_selectedDestination.PropertyChanged += OnSelectedDestinationPropertyChanged;
                OnPropertyChanged(string.Empty);
                UpdateSample();
            }
        }

        /// <summary>
        /// Destination document manager
        /// </summary>
        public IDestinationDocumentManager DestinationDocumentManager {
            get {
                return m_destinationDocumentManager;
            }
            set {
                // A null manager is ignored, leaving the current manager and its subscription
                // unchanged.
                if (value == null) {
                    return;
                }

                if (m_destinationDocumentManager != null) {
                    WeakEventManager<IDestinationDocumentManager, SelectedDestinationChangedArgs>.RemoveHandler(m_destinationDocumentManager, nameof(m_destinationDocumentManager.SelectedDestinationChanged), OnSelectedDestinationChanged);
                }

                m_destinationDocumentManager = value;
                // The new manager's selection is taken over before subscribing to its later
                // changes.
                SelectedDestination = value.SelectedDestination;

                if (m_destinationDocumentManager != null) {
                    WeakEventManager<IDestinationDocumentManager, SelectedDestinationChangedArgs>.AddHandler(m_destinationDocumentManager, nameof(m_destinationDocumentManager.SelectedDestinationChanged), OnSelectedDestinationChanged);
                }
            }
        }

        /// <summary>
        /// DestinationFilename - - File name
        /// </summary>
        public string Filename {
            get {
                return SelectedDestination.DestinationFilename;
            }

            set {
                // Writes go to whatever settings are selected, including the fallback when no real
                // destination is selected.
                SelectedDestination.DestinationFilename = value;

                // Keeps the naming manager's pattern in step with the filename. The handler
                // subscribed to this property rebuilds the sample when the manager reports the
                // change.
                if (NamingManager != null) {
                    NamingManager.TokenNameRepresentation = value;
                }
            }
        }

        /// <summary>
        /// Sample string
        /// </summary>
        public string Sample {
            get {
                return m_sample;
            }

            private set {
                NotifyIfValueChanged(value, ref m_sample);
            }
        }
        #endregion
        #region Functions
        /// <summary>
        /// Reset file naming to default
        /// </summary>
        public void Reset() {
            // Resets the pattern to the single token for a plain Name. Going through Filename
            // updates both the destination and the naming manager.
            Filename = new NameToken(NameTokenType.Name).StringToken;
        }

        /// <summary>
        /// Reset counter
        /// </summary>
        public void ResetCounter() {
            // The sample is rebuilt even when no counter editor is set, because GetSampleText
            // builds an output counter token into the name.
            CounterValueEditor?.ResetValue();
            UpdateSample();
        }

        /// <summary>
        /// Edit counter value
        /// </summary>
        public void SetCounter() {
            CounterValueEditor?.EditValue();
            UpdateSample();
        }

        /// <summary>
        /// Edit counter increment
        /// </summary>
        public void SetCounterIncrement() {
            CounterValueEditor?.EditValueIncrement();
            UpdateSample();
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Execution function for Format command
        /// </summary>
        private void FormatCommandExecute(object argObj) {
            // ExecuteDialog will set return value
            if (!m_tokenEditor.Edit(Filename)) {
                // Edit returning false means the dialog produced no value, so Filename stays as it
                // was.
                return;
            }

            // Since editor has processed the string finish it off by setting it
            Filename = m_tokenEditor.ReturnValue;
        }

        /// <summary>
        /// Invoked whenever an item from its PropertyChanged event.
        /// </summary>
        private void CollectionPrimaryVariantChanged(object argSender, System.ComponentModel.PropertyChangedEventArgs argE) {
            UpdateSample();
        }

        /// <summary>
        /// Invokes the onselecteddestinationchanged handler
        /// </summary>
        private void OnSelectedDestinationChanged(object argSender, SelectedDestinationChangedArgs argE) {
            // The new selection is read from the manager itself; the event arguments are not used.
            if (m_destinationDocumentManager == null) {
                return;
            }

            SelectedDestination = m_destinationDocumentManager.SelectedDestination;
        }

        /// <summary>
        /// Invokes the onselecteddestinationproperty changed handler
        /// </summary>
        private void OnSelectedDestinationPropertyChanged(object argSender, System.ComponentModel.PropertyChangedEventArgs argE) {
            if (argE == null) {
                return;
            }

            // Only these three properties change the shown filename or extension. Any other
            // destination property change leaves Filename and Sample as they are.
            if (argE.PropertyName == nameof(SelectedDestination.FileType)
                || argE.PropertyName == nameof(SelectedDestination.DestinationFilename)
                || argE.PropertyName == nameof(SelectedDestination.DestinationAll)) {
                // Bindings to Filename are told to re-read it, because the underlying
                // DestinationFilename may have changed on the destination itself.
                OnPropertyChanged(nameof(Filename));

                if (NamingManager != null) {
                    NamingManager.TokenNameRepresentation = Filename;
                }

                UpdateSample();
            }
        }

        /// <summary>
        /// Update sample text
        /// </summary>
        private void UpdateSample() {
            Sample = GetSampleText();
        }

        /// <summary>
        /// Generates the sample representation of the filename from the name manager
        /// </summary>
        /// <returns></returns>
        private string GetSampleText() {
            // Without both a naming manager and a collection no name can be built, so the sample
            // is an empty string.
            if (NamingManager == null || Collection == null) {
                return string.Empty;
            }

            // Falls back to the first filtered variant when there is no primary one. The image
            // then stays null if the collection has no variants at all.
            var primaryVariant = Collection.PrimaryVariant ?? Collection.GetAllFilteredVariants().FirstOrDefault();
            var image = primaryVariant?.Image;
            // The destination is read from the document manager, not from SelectedDestination.
            // With no manager, null is passed and the extension below is empty.
            IDestinationProcessingSettings destination = m_destinationDocumentManager?.SelectedDestination;

            var name = Collection.Name;
            var counterToken = NamingManager.CreateNamingCounterToken(NamingCounterType.Output, false);
            // DateTime.Now is passed, so any date or time tokens show the moment the sample was
            // built.
            var resultFileName = NamingManager.RetrieveName(counterToken, image, primaryVariant, destination, name, null, 0, null, null, DateTime.Now);
            var fileExtension = destination?.FileTypeString ?? string.Empty;

            // For example, a retrieved name "Shot_001" with FileTypeString "tif" gives
            // "Shot_001.tif".
            return $"{resultFileName}.{fileExtension}";
        }

        public void Dispose() {
            // This ordinary event is removed explicitly; the other subscriptions go through the
            // weak event managers.
            m_selectedDestination.PropertyChanged -= OnSelectedDestinationPropertyChanged;
            PropertyChangedEventManager.RemoveHandler(Collection, CollectionPrimaryVariantChanged, nameof(Collection.PrimaryVariant));
            if (m_namingManager != null) {
                PropertyChangedEventManager.RemoveHandler(m_namingManager, OnNamingManagerTokensChanged, nameof(NamingManager.TokenNameRepresentation));
            }

            if (m_destinationDocumentManager != null) {
                WeakEventManager<IDestinationDocumentManager, SelectedDestinationChangedArgs>.RemoveHandler(m_destinationDocumentManager, nameof(m_destinationDocumentManager.SelectedDestinationChanged), OnSelectedDestinationChanged);
            }
        }
        #endregion
    }
}
