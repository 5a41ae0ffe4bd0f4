/*
 * Menu entry for a process recipe, where a null recipe becomes the "none" entry.
 */
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.Components.CaptureOneLive
{
    public class HeaderProcessRecipeMenuItemViewModel
    {
        public string Name { get; }
        public IDestinationProcessingSettings ProcessRecipe { get; }

        public HeaderProcessRecipeMenuItemViewModel(IDestinationProcessingSettings argProcessRecipe)
        {
            // The "none" entry keeps ProcessRecipe null, which sets it apart from a real recipe.
            Name = argProcessRecipe != null ? argProcessRecipe.Name : Localize.NONE_RECIPE_MENU_ITEM_CAPTUREONE_LIVE_TOOL;
            ProcessRecipe = argProcessRecipe;
        }
    }
}
