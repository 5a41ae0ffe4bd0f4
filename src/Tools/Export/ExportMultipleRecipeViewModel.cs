namespace GARTARO.C1.ViewModels.Tools.Export
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    using GARTARO.C1.Core;
    using GARTARO.C1.Core.DestinationProcessing;
    using GARTARO.C1.Core.Export;
    using GARTARO.C1.Core.Interfaces;
    using GARTARO.C1.Framework.TestFrameworkServiceLocator;
    using GARTARO.C1.Framework.ValueNotificationService;
    using GARTARO.C1.ViewModels.MVVM.Commands;
    using GARTARO.C1.ViewModels.Tools.InspectorTool;
    using GARTARO.ResharperAnnotations;

    /// <summary>
    /// Export recipe view model (multiple instances)
    /// </summary>
    [TestFrameworkServiceLocatable(true, true)]
    public class ExportMultipleRecipeViewModel : LockableViewModel, IInspectorToolContentViewModel
    {
        #region Fields

        /// <summary>
        /// Edit mode to apply to the selected item when the delay timer elapses
        /// </summary>
        private bool m_enableEditMode;

        /// <summary>
        /// Main view Dispatcher
        /// </summary>
        [CanBeNull] 
        private readonly Dispatcher m_dispatcher;

        /// <summary>
        /// List of items in view
        /// </summary>
        private readonly List<RecipeItemViewModel> m_destinationItemsList;

        /// <summary>
        /// Currently selected <see cref="RecipeItemViewModel"/>
        /// </summary>
        private RecipeItemViewModel m_selectedDestination;

        /// <summary>
        /// Export command. Can be overridden by user via SetExportCommand methods
        /// </summary>
        private MVVMGenericCommand m_exportCommand;

        /// <summary>
        /// Delay timer for enabling edit mode on a newly added item
        /// </summary>
        private readonly System.Timers.Timer m_delayTimer = new System.Timers.Timer { Enabled = false, AutoReset = false, Interval = 650d };

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="argRecipeEditor">Export recipe editor</param>
        /// <param name="argShowProcessPanel">Show "Process Options" widget in ExportRecipe panel</param>
        /// <param name="argExportCommand">Export command</param>
        public ExportMultipleRecipeViewModel([CanBeNull]IExportRecipeEditor argRecipeEditor, bool argShowProcessPanel = true, ICommand argExportCommand = null)
        {
            // Fixed at construction; the process panel cannot be shown or hidden later because the
            // property has no setter.
            this.ShowProcessPanel = argShowProcessPanel ? Visibility.Visible : Visibility.Collapsed;

            // Captures the dispatcher of the constructing thread, so the view model must be
            // created on the UI thread for the marshalling in RecipeEditor_OnPropertyChanged to
            // reach it.
            this.m_dispatcher = Dispatcher.CurrentDispatcher;

            this.Destinations = new ObservableCollection<RecipeItemViewModel>();
            this.m_destinationItemsList = new List<RecipeItemViewModel>();

            // Both delegates tolerate a null editor: execution does nothing and CanExecute reports
            // false.
            this.RemoveRecipeCommand = new MVVMGenericCommand(
                (obj) =>
                    {
                        this.RecipeEditor?.DeleteSelectedRecipe();
                    },
                (obj) =>
                    {
                        return this.RecipeEditor?.CanRemoveRecipe ?? false;
                    });

            // The timer raises Elapsed on a thread-pool thread, not the dispatcher, because no
            // SynchronizingObject is set.
            this.m_delayTimer.Elapsed += this.M_delayTimer_Elapsed;

            // Listens to its own notifications so a change of IsLocked re-queries the export
            // command.
            this.PropertyChanged += this.ExportMultipleRecipeViewModel_PropertyChanged;

            // Must run after Destinations, the item list and RemoveRecipeCommand exist, because
            // attaching the editor fills the collection and raises CanExecuteChanged.
            this.SetRecipeEditor(argRecipeEditor);
            // A null command leaves ExportCommand null; SetExportCommand returns without touching
            // it.
            this.SetExportCommand(argExportCommand);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Control visibility of "Process Options" widget
        /// </summary>
        public Visibility ShowProcessPanel { get; }

        /// <summary>
        /// Get export recipe editor
        /// </summary>
        [CanBeNull]
        public IExportRecipeEditor RecipeEditor { get; private set; }

        /// <summary>
        /// Collection of items in view
        /// </summary>
        public ObservableCollection<RecipeItemViewModel> Destinations { get; private set; }

        /// <summary>
        /// Currently selected <see cref="RecipeItemViewModel"/>
        /// </summary>
        public RecipeItemViewModel SelectedDestination
        {
            get
            {
                return this.m_selectedDestination;
            }
            set
            {
                // Only a real change ends editing and pushes the name to the editor; assigning the
                // same item again does nothing.
                if (this.NotifyIfValueChanged(value, ref this.m_selectedDestination))
                {
                    // Editing ends on every item before the new selection is reported, so a rename
                    // box never stays open on an item that lost the selection.
                    this.FinishEditMode();
                    // A null selection passes a null name on to the editor.
                    this.UpdateSelectionInManager(this.m_selectedDestination?.Name);
                }
            }
        }

        /// <summary>
        /// Remove recipe command
        /// </summary>
        public MVVMGenericCommand RemoveRecipeCommand { get; }

        /// <summary>
        /// Export command. Use SetExportCommand methods to set this.
        /// </summary>
        [CanBeNull]
        public MVVMGenericCommand ExportCommand
        {
            get
            {
                return this.m_exportCommand;
            }

            private set
            {
                this.m_exportCommand = value;
                this.OnPropertyChanged(nameof(this.ExportCommand));
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Set export recipe editor for this instance of ExportRecipe tool
        /// </summary>
        /// <param name="argEditor">Export recipe editor</param>
        public void SetRecipeEditor([CanBeNull] IExportRecipeEditor argEditor)
        {
            if (this.RecipeEditor != null)
            {
                // Detaches from the old editor before replacing it, so two editors never feed this
                // view model at once.
                PropertyChangedEventManager.RemoveHandler(this.RecipeEditor, this.RecipeEditor_OnPropertyChanged, string.Empty);
                this.RecipeEditor.DestinationChanged -= this.M_recipeEditor_OnSelectionChanged;
            }

            this.RecipeEditor = argEditor;

            if (this.RecipeEditor != null)
            {
                // The weak manager keeps the editor from holding this view model alive; the empty
                // property name subscribes to every property change.
                PropertyChangedEventManager.AddHandler(this.RecipeEditor, this.RecipeEditor_OnPropertyChanged, string.Empty);
                this.RecipeEditor.DestinationChanged += this.M_recipeEditor_OnSelectionChanged;
                this.RemoveRecipeCommand.RaiseCanExecuteChanged();
                this.OnPropertyChanged(nameof(this.RecipeEditor));
            }

            // Runs even when the new editor is null; FillRecipesSource then returns, leaving the
            // old items in place.
            this.FillRecipesSource(this.RecipeEditor);
        }

        /// <summary>
        /// call this when any other item gets selected, or this tool loses focus
        /// </summary>
        public void FinishEditMode()
        {
            // An empty collection needs no work.
            if (this.Destinations.Count == 0)
            {
                return;
            }

            foreach (var destination in this.Destinations.Where(i => i.EditMode))
            {
                destination.EditMode = false;
            }
        }

        /// <summary>
        /// Handle rename of item in ExportRecipeView
        /// </summary>
        /// <param name="argNewName">New name of item</param>
        /// <param name="argUpdateSelection">Set name of renamed destination as active</param>
        public bool UpdateNameOfSelectedRecipe(string argNewName, bool argUpdateSelection)
        {
            // Throws when no editor is set, unlike the other members, which check RecipeEditor for
            // null.
            return this.RecipeEditor.RenameSelectedDestination(argNewName, argUpdateSelection);
        }

        /// <summary>
        /// Update items borders by parsing source string
        /// </summary>
        /// <param name="argHoveredItem">DragDropType parameter to parse</param>
        public void UpdateItemBorderProperty(string argHoveredItem)
        {
            this.ResetBorders();

            // The hovered item is found by name, so duplicate names resolve to the first match.
            var item = this.Destinations.Where(i => i.Name == argHoveredItem).FirstOrDefault();

            if (item == null || this.SelectedDestination == null)
            {
                return;
            }

            // Dropping below the selection marks the top edge and dropping above marks the bottom
            // edge; dropping onto the selection itself marks the bottom.
            item.BorderType = item.SortIndex > this.SelectedDestination.SortIndex ? DropBorderType.Top : DropBorderType.Bottom;
        }

        /// <summary>
        /// Resets borders of all the items in collection
        /// </summary>
        public void ResetBorders()
        {
            foreach (var border in this.Destinations.Where(b => b.BorderType != DropBorderType.None))
            {
                border.BorderType = DropBorderType.None;
            }
        }

        /// <summary>
        /// Physically moves <see cref="IDestinationProcessingSettings"/> to new index in collection based on name
        /// </summary>
        /// <param name="argName">Name of <see cref="IDestinationProcessingSettings"/> object</param>
        public void MoveToNewIndex(string argName)
        {
            this.ResetBorders();

            var oldIndex = this.SelectedDestination?.SortIndex;
            // A name not in the visible collection returns without moving anything.
            var newIndex = this.Destinations.Where(i => i.Name == argName)
                .FirstOrDefault()?.SortIndex;

            if (newIndex == null)
            {
                return;
            }

            // When nothing is selected oldIndex is null, the lifted comparison is false and the
            // index is not shifted. Moving down adds one; for example, moving from 2 onto 5 asks
            // the editor for 6.
            if (newIndex > oldIndex)
            {
                newIndex++;
            }

            this.RecipeEditor?.MoveSelectedDestination(newIndex.Value);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Finds <see cref="RecipeItemViewModel"/> with same name as DestinationManagers selected destination
        /// </summary>
        private void SelectPreviousSelectedDestinationOrFirstByDefault()
        {
            // First() throws when Destinations is empty, so callers must make sure at least one
            // item is visible.
            this.SelectedDestination = this.Destinations.Where(item => item.Name == this.RecipeEditor.SelectedDestination?.Name).FirstOrDefault()
                                       ?? this.Destinations.First();
        }

        /// <summary>
        /// Manages flow of selecting appropriate item as default
        /// </summary>
        private void SetSelectedRecipe()
        {
            // When only enabled recipes are shown and none is active, the first recipe is
            // activated instead of being selected; the editor's notifications are then expected to
            // rebuild and select.
            if (this.RecipeEditor.ActiveRecipeList?.Count == 0 && this.RecipeEditor.ShowEnabledOnly)
            {
                // Takes the first item from the full list, hidden ones included, because none is
                // visible in this mode.
                var firstRecipe = this.m_destinationItemsList.FirstOrDefault();

                if (firstRecipe == null)
                {
                    return;
                }

                this.RecipeEditor.ActivateDestinationSetting(firstRecipe.Name);
            }
            else
            {
                this.SelectPreviousSelectedDestinationOrFirstByDefault();
            }
        }

        private void ExportMultipleRecipeViewModel_PropertyChanged(object argSender, PropertyChangedEventArgs argArgs)
        {
            switch (argArgs.PropertyName)
            {
                case nameof(this.IsLocked):
                    // The export command exists only after SetExportCommand received a non-null
                    // command.
                    if (this.ExportCommand != null)
                    {
                        this.ExportCommand.RaiseCanExecuteChanged();
                    }

                    break;
            }
        }

        /// <summary>
        /// Set export command. 
        /// </summary>
        /// <param name="argCommand">Command to execute</param>
        public void SetExportCommand([CanBeNull]ICommand argCommand)
        {
            if (argCommand == null)
            {
                return;
            }

            // Wraps the caller's command so that this class can raise CanExecuteChanged itself,
            // for example when IsLocked changes.
            this.ExportCommand = new MVVMGenericCommand(
                (obj) =>
                {
                    argCommand.Execute(obj);
                },
                (obj) =>
                    {
                        return argCommand.CanExecute(obj);
                    });

            // Each call adds another handler to the passed command and never removes it, so a
            // command passed in keeps this view model reachable.
            argCommand.CanExecuteChanged += (s, e) =>
                {
                    // raise CanExecute changed
                    this.ExportCommand.RaiseCanExecuteChanged();
                };
        }

        /// <summary>
        /// Handle editMode for newly added item (targeted behavior)
        /// </summary>
        private void M_recipeEditor_OnSelectionChanged([CanBeNull] IDestinationProcessingSettings argNewSelectedRecipe, bool argEditMode)
        {
            // A null recipe or a name not currently visible is ignored, and the edit-mode flag
            // stays as it was.
            if (argNewSelectedRecipe == null)
            {
                return;
            }

            var recipeToSelect = this.Destinations.Where(recipe => recipe?.Name == argNewSelectedRecipe.Name).FirstOrDefault();

            if (recipeToSelect == null)
            {
                return;
            }

            // Stored before the selection is set; the edit mode is then applied by the timer after
            // the selection has settled.
            this.m_enableEditMode = argEditMode;
            this.SelectedDestination = recipeToSelect;

            if (!argEditMode)
            {
                return;
            }

            this.EnableEditModeForNewlyAddedItem();
        }

        /// <summary>
        /// Delay timer for EditMode for set after <see cref="M_recipeEditor_OnSelectionChanged"/> handler is called
        /// </summary>
        private void EnableEditModeForNewlyAddedItem()
        {
            // Stopping before starting restarts the 650 ms delay, so quick repeated additions
            // apply edit mode once, after the last one.
            this.m_delayTimer.Stop();
            this.m_delayTimer.Start();
        }

        /// <summary>
        /// Set explicit edit mode for <see cref="SelectedDestination"/> after on <see cref="M_recipeEditor_OnSelectionChanged"/>
        /// </summary>
        private void M_delayTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a timer thread and writes EditMode from there, not through the dispatcher.
            if (this.SelectedDestination == null)
            {
                return;
            }

            this.SelectedDestination.EditMode = this.m_enableEditMode;
            // Cleared after each use so a later, unrelated tick does not turn edit mode on again.
            this.m_enableEditMode = false;
        }

        /// <summary>
        /// Manages selecting <see cref="RecipeItemViewModel"/>
        /// </summary>
        /// <param name="argNewRecipe">Currently edited recipe</param>
        private void UpdateSelectionInManager(string argNewRecipe)
        {
            this.RecipeEditor?.SetSelectedDestination(argNewRecipe);
        }

        /// <summary>
        /// Update view model properties
        /// </summary>
        private void RecipeEditor_OnPropertyChanged(object argSender, PropertyChangedEventArgs argArgs)
        {
            // Editor notifications can arrive from other threads; they are re-posted to the UI
            // dispatcher and handled there again.
            if (this.m_dispatcher?.CheckAccess() == false)
            {
                this.m_dispatcher.BeginInvoke(
                    (Action)(() =>
                    {
                        this.RecipeEditor_OnPropertyChanged(argSender, argArgs);
                    }));

                return;
            }

            if (argArgs?.PropertyName == ExportRecipeEditor.CanRemoveRecipeProperty)
            {
                this.RemoveRecipeCommand.RaiseCanExecuteChanged();
                this.OnPropertyChanged(ExportRecipeEditor.CanRemoveRecipeProperty);
            }

            if (argArgs?.PropertyName == ExportRecipeEditor.ShowOnlyEnabledProperty)
            {
                // The checkboxes are hidden while only enabled recipes are shown, and visibility
                // is recomputed afterwards.
                this.UpdateEnableCheckboxVisibility();
                this.UpdateItemsVisibility();
                this.OnPropertyChanged(ExportRecipeEditor.ShowOnlyEnabledProperty);
            }

            if (argArgs?.PropertyName == ExportRecipeEditor.RecipeCollectionProperty)
            {
                this.FillRecipesSource(this.RecipeEditor);
            }

            if (argArgs?.PropertyName == ExportRecipeEditor.ActiveRecipeProperty)
            {
                // Active state is updated before visibility, because in enabled-only mode the
                // visibility depends on it.
                this.UpdateRecipesActiveStatus();
                this.UpdateItemsVisibility();
            }
        }

        /// <summary>
        /// Update 'IsActive' state on recipe items
        /// </summary>
        private void UpdateRecipesActiveStatus()
        {
            foreach (var item in this.m_destinationItemsList)
            {
                item.IsActive = this.RecipeEditor.IsRecipeActive(item.Name);
            }
        }

        /// <summary>
        /// Update checkbox visibility
        /// </summary>
        private void UpdateEnableCheckboxVisibility()
        {
            foreach (var item in this.m_destinationItemsList)
            {
                item.ShowItemCheckBox = !this.RecipeEditor.ShowEnabledOnly;
            }
        }

        /// <summary>
        /// Update item's 'IsVisible' property
        /// </summary>
        private void UpdateItemsVisibility()
        {
            foreach (var item in this.m_destinationItemsList)
            {
                item.IsVisible = this.RecipeEditor.IsRecipeVisible(item.Name);
            }

            // Replaces the collection instance rather than clearing it, so bindings follow only
            // through the explicit notification that comes next.
            this.Destinations = new ObservableCollection<RecipeItemViewModel>(this.m_destinationItemsList.Where(i => i.IsVisible));
            this.OnPropertyChanged(nameof(this.Destinations));

            this.SetSelectedRecipe();
        }

        /// <summary>
        /// Fill view with destinations from destination manager
        /// </summary>
        /// <param name="argEditor">Export recipe editor. </param>
        private void FillRecipesSource([NotNull]IExportRecipeEditor argEditor)
        {
            // Checks the property, not the argument; both refer to the same editor when called
            // from SetRecipeEditor.
            if (this.RecipeEditor == null)
            {
                return;
            }

            // An empty editor gets a default recipe and the view is not built here; it relies on
            // the editor raising a collection change that calls this method again.
            if (argEditor.RecipeList.Count == 0)
            {
                argEditor.AddNewRecipe();
                return;
            }

            // Old items are unhooked before new ones are added; otherwise replaced items would
            // still push IsActive changes to the editor.
            this.UnhookPreviousItems();

            // Add every destination from the destination manager to this list
            foreach (var item in argEditor.RecipeList.ToArray())
            {
                RecipeItemViewModel destinationItem = new RecipeItemViewModel(
                    item.Name,
                    argEditor.IsRecipeActive(item.Name),
                    argEditor.IsRecipeVisible(item.Name),
                    !this.RecipeEditor.ShowEnabledOnly,
                    item.SortIndex);

                PropertyChangedEventManager.AddHandler(destinationItem, this.ListItem_OnPropertyChanged, string.Empty);
                this.m_destinationItemsList.Add(destinationItem);
            }

            // This path clears and refills the same instance, unlike UpdateItemsVisibility, which
            // replaces it.
            this.Destinations.Clear();
            foreach (var item in this.m_destinationItemsList.Where(x => x.IsVisible))
            {
                this.Destinations.Add(item);
            }

            this.SetSelectedRecipe();
        }

        /// <summary>
        /// Unhooks previous items from event handler
        /// </summary>
        private void UnhookPreviousItems()
        {
            if (this.m_destinationItemsList.Count > 0)
            {
                foreach (var item in this.m_destinationItemsList)
                {
                    PropertyChangedEventManager.RemoveHandler(item, this.ListItem_OnPropertyChanged, string.Empty);
                }

                this.m_destinationItemsList.Clear();
            }
        }

        /// <summary>
        /// Update <see cref="RecipeItemViewModel"/> active status change
        /// </summary>
        private void ListItem_OnPropertyChanged(object argSender, PropertyChangedEventArgs argArgs)
        {
            if (this.RecipeEditor == null)
            {
                return;
            }

            // Only IsActive changes reach the editor; other item properties stay local to the
            // view.
            switch (argArgs.PropertyName)
            {
                case nameof(RecipeItemViewModel.IsActive):
                    {
                        if (argSender is RecipeItemViewModel item)
                        {
                            if (item.IsActive)
                            {
                                this.RecipeEditor.ActivateDestinationSetting(item.Name);
                            }
                            else
                            {
                                this.RecipeEditor.DeactivateDestinationSetting(item.Name);
                            }
                        }

                        break;
                    }
            }
        }
        #endregion
        public void Dispose()
        {
            // The handler is detached before disposal so a pending tick cannot run against a
            // disposed instance.
            this.m_delayTimer.Elapsed -= this.M_delayTimer_Elapsed;
            this.m_delayTimer.Dispose();
            // The editor can outlive this view model, so its strong event is detached too.
            if (this.RecipeEditor != null)
            {
                this.RecipeEditor.DestinationChanged -= this.M_recipeEditor_OnSelectionChanged;
            }
        }
    }
}
