/*
 * Presents one destination's metadata export settings for editing and keeps its keyword library
 * whitelist in step with the libraries that exist. Each Include property reads and writes straight
 * through to the selected settings object, and that object's change events are relayed back under
 * this view model's own property names. The whitelist is held in two parts: libraries that are
 * both selected and available, in stored order, and stored entries whose library is absent.
 * Selecting a destination, refreshing libraries and toggling a library all route through
 * UpdateLibrariesLists, which recomputes the available list and both parts and writes the result
 * back to the destination.
 */
using System;
using System.Collections.Generic;
using GARTARO.ResharperAnnotations;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.Keyword;
using GARTARO.C1.Framework;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    public class OutputRecipeMetadataTabViewModel  : LockableViewModel
    {
        /// <summary>
        /// Stands in when no destination is set, so SelectedDestination is never null. Its setters
        /// never raise PropertyChanged, so edits made while it is selected produce no relayed
        /// notifications. Each view model gets its own instance.
        /// </summary>
        private class DefaultMetadataProcessingSettings :
            IMetadataProcessingSettings
        {
            #region Implementation of IMetadataProcessingSettings

            public bool MetadataIncludeRating {
                get;
                set;
            }

            public bool MetadataIncludeCopyright {
                get;
                set;
            }

            public bool MetadataIncludeGPS {
                get;
                set;
            }

            public bool MetadataIncludeCameraData {
                get;
                set;
            }

            public MetadataIncludeKeywordsMode MetadataIncludeKeywords {
                get;
                set;
            }

            public bool MetadataIncludeAllOther {
                get;
                set;
            }

            public bool IncludeAnnotations {
                get;
                set;
            }

            public bool IncludeOverlay {
                get;
                set;
            }

            public bool IncludeGuides {
                get;
                set;
            }

            /// <summary>
            /// Starts as an empty collection so a freshly built fallback yields an empty whitelist
            /// rather than null.
            /// </summary>
            public IReadOnlyList<MetadataKeywordLibraryEntry> MetadataSelectedLibrariesWhitelist {
                get;
                set;
            } = new Collection<MetadataKeywordLibraryEntry>();
            #endregion

            #region Implementation of INotifyPropertyChanged

            public event PropertyChangedEventHandler? PropertyChanged;


            protected void OnPropertyChanged(PropertyChangedEventArgs argE)
            {
                PropertyChanged?.Invoke(this, argE);
            }

            #endregion
        }

        /// <summary>
        /// Never null: it starts as the fallback, and the setter replaces null with the fallback.
        /// </summary>
        [NotNull]
        private IMetadataProcessingSettings m_selectedDestination;

        private bool m_showPsdOptions;


        [NotNull]
        private readonly IMetadataProcessingSettings m_fallbackSettings = new DefaultMetadataProcessingSettings();

        /// <summary>
        /// Observable so bound views see the list replaced; only UpdateLibrariesLists changes it.
        /// </summary>
        [NotNull]
        private readonly ObservableCollection<IKeywordLibrary> m_availableLibraries =
            new ObservableCollection<IKeywordLibrary>();
        /// <summary>
        /// Selected libraries currently present in the available list, ordered by their position in
        /// the requested whitelist. Its UUIDs never overlap those of the missing list, because both
        /// are split on the same found set.
        /// </summary>
        [NotNull]
        private readonly List<IKeywordLibrary> m_selectedLibrariesWhitelist = new List<IKeywordLibrary>();
        /// <summary>
        /// Stored whitelist entries whose UUID has no library in the available list, kept in their
        /// stored order.
        /// </summary>
        [NotNull]
        private readonly List<MetadataKeywordLibraryEntry> m_selectedLibrariesWhitelistMissing =
            new List<MetadataKeywordLibraryEntry>();


        public string TabName => I18N.METADATA_TAB;

        /// <summary>
        /// The fallback is assigned to the field directly, bypassing the setter, so no handler is
        /// attached and no list rebuild happens until a destination is set.
        /// </summary>
        public OutputRecipeMetadataTabViewModel()
        {
            m_selectedDestination = m_fallbackSettings;
            SetIncludeKeywordsModeCommand = new SimpleCommand(SetIncludeKeywordsModeCommand_Execute);
            ToggleSelectedKeywordLibraryCommand = new SimpleCommand(ToggleSelectedKeywordLibraryCommand_Execute);
            ClearMissingLibrariesCommand = new SimpleCommand(ClearMissingLibrariesCommand_Execute);
        }


        [NotNull]
        public IMetadataProcessingSettings SelectedDestination
        {
            get => m_selectedDestination;
            // Order matters: the handler is removed from the outgoing object before the field
            // changes, so the old destination stops driving this view model. The lists are then
            // rebuilt from the new destination's stored entries, and the empty property name tells
            // bindings that every property may have changed.
            set
            {
                m_selectedDestination.PropertyChanged -= SelectedDestination_PropertyChanged;
                m_selectedDestination = value ?? m_fallbackSettings;
                m_selectedDestination.PropertyChanged += SelectedDestination_PropertyChanged;
                SelectLibrariesWhitelistFromUUID(m_selectedDestination.MetadataSelectedLibrariesWhitelist);
                OnPropertyChanged(string.Empty);
            }
        }


        /// <summary>
        /// These pass-throughs raise nothing themselves; their change notices come from the
        /// destination's PropertyChanged through SelectedDestination_PropertyChanged.
        /// </summary>
        public bool IncludeRatingAndColor
        {
            get => SelectedDestination.MetadataIncludeRating;
            set => SelectedDestination.MetadataIncludeRating = value;
        }

        public bool IncludeCopyright
        {
            get => SelectedDestination.MetadataIncludeCopyright;
            set => SelectedDestination.MetadataIncludeCopyright = value;
        }

        public bool IncludeGPS
        {
            get => SelectedDestination.MetadataIncludeGPS;
            set => SelectedDestination.MetadataIncludeGPS = value;
        }

        public bool IncludeCameraData
        {
            get => SelectedDestination.MetadataIncludeCameraData;
            set => SelectedDestination.MetadataIncludeCameraData = value;
        }

        public bool IncludeAllOther
        {
            get => SelectedDestination.MetadataIncludeAllOther;
            set => SelectedDestination.MetadataIncludeAllOther = value;
        }

        public MetadataIncludeKeywordsMode IncludeKeywords
        {
            get => SelectedDestination.MetadataIncludeKeywords;
            set => SelectedDestination.MetadataIncludeKeywords = value;
        }

        public bool IncludeAnnotations
        {
            get => SelectedDestination.IncludeAnnotations;
            set => SelectedDestination.IncludeAnnotations = value;
        }

        public bool IncludeOverlay
        {
            get => SelectedDestination.IncludeOverlay;
            set => SelectedDestination.IncludeOverlay = value;
        }

        public bool IncludeGuides
        {
            get => SelectedDestination.IncludeGuides;
            set => SelectedDestination.IncludeGuides = value;
        }

        /// <summary>
        /// Read from global capabilities on each access; no change notification is raised for it.
        /// </summary>
        public bool ExportGuidesAvailable => GlobalCapabilities.HasFeature(Feature.PhotoshopOutputGuides);

        public bool ShowPsdOptions
        {
            get => m_showPsdOptions;
            set => this.NotifyIfValueChanged(value, ref m_showPsdOptions, nameof(ShowPsdOptions));
        }

        [NotNull]
        public IReadOnlyList<IKeywordLibrary> AvailableLibraries => m_availableLibraries;

        /// <summary>
        /// Its change is raised by UpdateLibrariesLists whenever it replaces the available list.
        /// </summary>
        public bool NoAvailableLibraries => !AvailableLibraries.Any();

        /// <summary>
        /// Keeps the current selection, missing entries included, and swaps in the new available
        /// list. Example: stored [A, B] with only A available gives selected [A] and missing [B];
        /// refreshing with [A, B] moves B into selected, empties missing and writes [A, B] back to
        /// the destination.
        /// </summary>
        public void RefreshAvailableLibraries(
            [NotNull] IEnumerable<IKeywordLibrary> argLibraries)
        {
            UpdateLibrariesLists(SelectedLibrariesWhitelistUUID.ToList(), argLibraries.ToList());
        }

        [NotNull]
        public IReadOnlyList<IKeywordLibrary> SelectedLibrariesWhitelist => m_selectedLibrariesWhitelist;

        [NotNull]
        public IReadOnlyList<MetadataKeywordLibraryEntry> SelectedLibrariesWhitelistMissing => m_selectedLibrariesWhitelistMissing;

        public bool AreSelectedLibrariesWhitelistMissing => m_selectedLibrariesWhitelistMissing.Any();

        /// <summary>
        /// Recombines both parts into stored-entry form: available selections first, then missing
        /// entries. This is the list that gets written back, so a write-back moves missing entries
        /// to the end of the destination's list.
        /// </summary>
        [NotNull]
        public IEnumerable<MetadataKeywordLibraryEntry> SelectedLibrariesWhitelistUUID =>
            m_selectedLibrariesWhitelist.Select(l => new MetadataKeywordLibraryEntry(l.UUID, l.Name))
                .Concat(SelectedLibrariesWhitelistMissing);

        /// <summary>
        /// Null is treated as an empty whitelist, which empties both the selected and the missing
        /// lists against the current available libraries.
        /// </summary>
        public void SelectLibrariesWhitelistFromUUID(
            [CanBeNull] IReadOnlyList<MetadataKeywordLibraryEntry>? argRecipeUUID)
        {
            UpdateLibrariesLists(argRecipeUUID ?? new List<MetadataKeywordLibraryEntry>(), AvailableLibraries);
        }

        /// <summary>
        /// Recomputes the available, missing and selected lists from a requested whitelist and an
        /// available set, changing each collection and raising its notices only when its contents
        /// differ. Example: requested [C, A, X] with available [A, B, C] gives found {A, C},
        /// missing [X] and selected [C, A].
        /// </summary>
        private void UpdateLibrariesLists(
            [NotNull] IReadOnlyList<MetadataKeywordLibraryEntry> argNewSelectedWhitelist,
            [NotNull] IReadOnlyList<IKeywordLibrary> argNewAvailable)
        {
            var newSelectedWhitelistUUID = new List<Guid>(
                argNewSelectedWhitelist.Select(t => t.UUID));
            var newAvailableUUID = new HashSet<Guid>(
                argNewAvailable.Where(l => l != null)
                .Select(l => l.UUID));

            // UUIDs that are both requested and available; this set decides which requested
            // entries count as missing and which libraries count as selected.
            var foundUUID = new HashSet<Guid>(newSelectedWhitelistUUID.Intersect(newAvailableUUID));
            // Comparing first avoids clearing and refilling the observable list, and raising its
            // collection notices, when nothing changed.
            if (!argNewAvailable.SequenceEqual(m_availableLibraries))
            {
                m_availableLibraries.Clear();
                foreach (var l in argNewAvailable)
                {
                    m_availableLibraries.Add(l);
                }

                OnPropertyChanged(nameof(NoAvailableLibraries));
            }

            // Keeps the name stored with each missing entry so it can still be shown after its
            // library has gone. Updated before the selected list, whose write-back below takes the
            // missing entries along.
            var missingLibraries = argNewSelectedWhitelist.Where(t => !foundUUID.Contains(t.UUID)).ToList();
            if (!missingLibraries.SequenceEqual(m_selectedLibrariesWhitelistMissing))
            {
                m_selectedLibrariesWhitelistMissing.Clear();
                m_selectedLibrariesWhitelistMissing.AddRange(missingLibraries);
                OnPropertyChanged(nameof(AreSelectedLibrariesWhitelistMissing));
                OnPropertyChanged(nameof(SelectedLibrariesWhitelistMissing));
            }

            // Takes the library objects from the available list but orders them by their index in
            // the requested whitelist, so the requested order is kept rather than the available
            // order.
            var availableSelectedLibraries = m_availableLibraries.Where(l => foundUUID.Contains(l.UUID))
                .OrderBy(l => newSelectedWhitelistUUID.IndexOf(l.UUID)).ToList();
            // Writing back only on a change matters: if the destination reports the new whitelist,
            // the handler reruns this method, which then finds every list equal and writes nothing
            // more. A change limited to missing entries is not written back here.
            if (!availableSelectedLibraries.SequenceEqual(m_selectedLibrariesWhitelist))
            {
                m_selectedLibrariesWhitelist.Clear();
                m_selectedLibrariesWhitelist.AddRange(availableSelectedLibraries);

                OnPropertyChanged(nameof(SelectedLibrariesWhitelist));
                SelectedDestination.MetadataSelectedLibrariesWhitelist = SelectedLibrariesWhitelistUUID.ToList();
            }
        }

        /// <summary>
        /// Translates the destination's property names into this view model's names, such as
        /// MetadataIncludeRating into IncludeRatingAndColor. A whitelist change rebuilds the lists
        /// from the stored entries; unlisted names and a null argument are ignored.
        /// </summary>
        private void SelectedDestination_PropertyChanged(object argSender, PropertyChangedEventArgs? argE)
        {
            switch (argE?.PropertyName)
            {
                case nameof(IMetadataProcessingSettings.IncludeAnnotations):
                    OnPropertyChanged(nameof(IncludeAnnotations));
                    break;
                case nameof(IMetadataProcessingSettings.IncludeOverlay):
                    OnPropertyChanged(nameof(IncludeOverlay));
                    break;
                case nameof(IMetadataProcessingSettings.IncludeGuides):
                    OnPropertyChanged(nameof(IncludeGuides));
                    break;
                case nameof(IMetadataProcessingSettings.MetadataIncludeAllOther):
                    OnPropertyChanged(nameof(IncludeAllOther));
                    break;
                case nameof(IMetadataProcessingSettings.MetadataIncludeCameraData):
                    OnPropertyChanged(nameof(IncludeCameraData));
                    break;
                case nameof(IMetadataProcessingSettings.MetadataIncludeCopyright):
                    OnPropertyChanged(nameof(IncludeCopyright));
                    break;
                case nameof(IMetadataProcessingSettings.MetadataIncludeGPS):
                    OnPropertyChanged(nameof(IncludeGPS));
                    break;
                case nameof(IMetadataProcessingSettings.MetadataIncludeKeywords):
                    OnPropertyChanged(nameof(IncludeKeywords));
                    break;
                case nameof(IMetadataProcessingSettings.MetadataIncludeRating):
                    OnPropertyChanged(nameof(IncludeRatingAndColor));
                    break;
                case nameof(IMetadataProcessingSettings.MetadataSelectedLibrariesWhitelist):
                    SelectLibrariesWhitelistFromUUID(SelectedDestination.MetadataSelectedLibrariesWhitelist);
                    break;
            }
        }

        #region Commands

        [NotNull]
        public ICommand SetIncludeKeywordsModeCommand { get; }

        /// <summary>
        /// Acts only when the parameter is a MetadataIncludeKeywordsMode value; anything else, null
        /// included, is ignored.
        /// </summary>
        private void SetIncludeKeywordsModeCommand_Execute([CanBeNull] object? argParamenter)
        {
            if (argParamenter is MetadataIncludeKeywordsMode mode)
            {
                IncludeKeywords = mode;
            }
        }

        /// <summary>
        /// Toggle library selected/not selected.
        /// </summary>
        [NotNull]
        public ICommand ToggleSelectedKeywordLibraryCommand { get; }

        /// <summary>
        /// Works on the combined entry list, so missing entries stay selected while an available
        /// library is flipped. Contains and Remove compare a freshly built entry using
        /// MetadataKeywordLibraryEntry's equality. A newly selected library is appended, so it
        /// sorts last in the whitelist.
        /// </summary>
        private void ToggleSelectedKeywordLibraryCommand_Execute([CanBeNull] object? argParamenter)
        {
            if (!(argParamenter is IKeywordLibrary library))
            {
                return;
            }

            var selectedLibraries = SelectedLibrariesWhitelistUUID.ToList();
            var toAddOrRemove = new MetadataKeywordLibraryEntry(library.UUID, library.Name);
            if (selectedLibraries.Contains(toAddOrRemove))
            {
                selectedLibraries.Remove(toAddOrRemove);
            }
            else
            {
                selectedLibraries.Add(toAddOrRemove);
            }

            UpdateLibrariesLists(selectedLibraries, AvailableLibraries);
        }

        /// <summary>
        /// Clear all libraries that have been marked as selected in the recipe but are not available.
        /// </summary>
        [NotNull]
        public ICommand ClearMissingLibrariesCommand { get; }

        private void ClearMissingLibrariesCommand_Execute([CanBeNull] object? argParamenter)
        {
            // The destination's stored whitelist is written too, so the cleared entries do not
            // come back when the destination is selected again.
            m_selectedLibrariesWhitelist.RemoveAll(l =>
                m_selectedLibrariesWhitelistMissing.Select(t => t.UUID).Contains(l.UUID));            
            // Once the missing list is empty, SelectedLibrariesWhitelistUUID yields only available
            // selections, and that is the list written to the destination below.
            m_selectedLibrariesWhitelistMissing.Clear();
            OnPropertyChanged(nameof(AreSelectedLibrariesWhitelistMissing));
            OnPropertyChanged(nameof(SelectedLibrariesWhitelist));
            SelectedDestination.MetadataSelectedLibrariesWhitelist = SelectedLibrariesWhitelistUUID.ToList();
        }

        #endregion Commands
    }
}
