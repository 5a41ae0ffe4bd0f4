using System;
using System.Collections.Generic;
using System.ComponentModel;
using GARTARO.C1.Core.DestinationProcessing;

namespace GARTARO.C1.Core.Export
{
    /// <summary>
    /// Edits the list of process recipes: selects, activates, renames, moves, adds and deletes them.
    /// Raises PropertyChanged under the names that <see cref="ExportRecipeEditor"/> holds.
    /// </summary>
    public interface IExportRecipeEditor : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised with the newly selected recipe and whether it should be renamed right away.
        /// </summary>
        event Action<IDestinationProcessingSettings?, bool> DestinationChanged;

        IReadOnlyList<IDestinationProcessingSettings> RecipeList { get; }

        IReadOnlyList<IDestinationProcessingSettings>? ActiveRecipeList { get; }

        IDestinationProcessingSettings? SelectedDestination { get; }

        bool CanRemoveRecipe { get; }

        /// <summary>
        /// Whether the list shows the active recipes only.
        /// </summary>
        bool ShowEnabledOnly { get; }

        bool IsRecipeActive(string argName);

        bool IsRecipeVisible(string argName);

        void SetSelectedDestination(string? argName);

        void ActivateDestinationSetting(string argName);

        void DeactivateDestinationSetting(string argName);

        bool RenameSelectedDestination(string argNewName, bool argUpdateSelection);

        void MoveSelectedDestination(int argNewIndex);

        void AddNewRecipe();

        void DeleteSelectedRecipe();
    }
}
