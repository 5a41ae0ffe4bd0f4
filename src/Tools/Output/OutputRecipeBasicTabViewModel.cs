/*
 * Reuses the export dialog's format and size view model for a recipe without change: the subclass
 * adds no members, so all its behaviour comes from the base class, and the constructor only
 * forwards its arguments.
 */
using System;
using GARTARO.C1.Common.ColorProfiles;
using GARTARO.C1.Plugins;
using GARTARO.C1.ViewModels.Tools.Export;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    /// <summary>
    /// The basic tab of the output recipe tool: the recipe's format and size, as the export dialog
    /// shows them.
    /// </summary>
    public class OutputRecipeBasicTabViewModel : ExportFormatAndSizeViewModel
    {
        /// <summary>
        /// Passes all six arguments to the base constructor in the same order, so any change to the
        /// base parameters must be made here too.
        /// </summary>
        public OutputRecipeBasicTabViewModel(IOutputColorProfilesSource argColorProfilesSource,
                                             Action argDestinationDocumentManagerCheckForDefault,
                                             IListOfActionProviders argActionProviders,
                                             Func<string, PluginAction> argGetCustomProgramAction,
                                             bool argSupportsAutoOpen,
                                             bool argPhotoshopExportCapability)
            : base(argColorProfilesSource, argDestinationDocumentManagerCheckForDefault, argActionProviders,
                   argGetCustomProgramAction, argSupportsAutoOpen, argPhotoshopExportCapability)
        {
        }
    }
}
