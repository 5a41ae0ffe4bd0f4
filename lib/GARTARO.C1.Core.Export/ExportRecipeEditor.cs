namespace GARTARO.C1.Core.Export
{
    /// <summary>
    /// The property names under which an <see cref="IExportRecipeEditor"/> reports its changes.
    /// </summary>
    public static class ExportRecipeEditor
    {
        public const string CanRemoveRecipeProperty = nameof(IExportRecipeEditor.CanRemoveRecipe);

        public const string ShowOnlyEnabledProperty = nameof(IExportRecipeEditor.ShowEnabledOnly);

        public const string RecipeCollectionProperty = nameof(IExportRecipeEditor.RecipeList);

        public const string ActiveRecipeProperty = nameof(IExportRecipeEditor.ActiveRecipeList);
    }
}
