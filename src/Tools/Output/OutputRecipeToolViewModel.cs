/*
 * Gathers the output recipe's tab view models into one bindable Tabs collection, in the order
 * basic, adjustments, metadata, watermark, passing the list through NoNulls so absent tabs are
 * skipped. SetupTabs then removes tabs according to capabilities and the hide flag. It only ever
 * removes, so calling it again cannot bring a tab back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GARTARO.C1.Framework;
using GARTARO.C1.ViewModels.Tools.Export;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    public class OutputRecipeToolViewModel : ToolContentViewModelBase
    {
        /// <summary>
        /// Typed as object so tab view models of unrelated types can share one collection.
        /// </summary>
        [NotNull]
        public ObservableCollection<object> Tabs { get; } = new ObservableCollection<object>();

        [CanBeNull]
        private readonly OutputRecipeBasicTabViewModel m_basicTabVM;

        [CanBeNull]
        private readonly OutputRecipeAdjustmentsTabViewModel m_adjustmentsTabVM;

        [CanBeNull]
        private readonly OutputRecipeMetadataTabViewModel m_metadataTabVM;

        [CanBeNull]
        private readonly IWatermarkRecipeViewModel m_watermarkControlViewModel;

        private int m_selectedTabIndex;

        private bool m_tabsVisible ;

        public int SelectedTabIndex
        {
            get => m_selectedTabIndex;
            set => this.NotifyIfValueChanged(value, ref m_selectedTabIndex, nameof(SelectedTabIndex));
        }

        public bool TabsVisible
        {
            get => m_tabsVisible;
            set => this.NotifyIfValueChanged(value, ref m_tabsVisible, nameof(TabsVisible));
        }


        public OutputRecipeToolViewModel(
            [CanBeNull] OutputRecipeBasicTabViewModel argBasicTabVM,
            [CanBeNull] OutputRecipeAdjustmentsTabViewModel argAdjustmentsTabVM,
            [CanBeNull] OutputRecipeMetadataTabViewModel argMetadataTabVM,
            [CanBeNull] IWatermarkRecipeViewModel argWatermarkControlViewModel,
            bool argHideWaterMarkTab)
        {
            m_basicTabVM = argBasicTabVM;
            m_adjustmentsTabVM = argAdjustmentsTabVM;
            m_metadataTabVM = argMetadataTabVM;
            m_watermarkControlViewModel = argWatermarkControlViewModel;

            var viewmodels = new List<object?>
            {
                m_basicTabVM,
                m_adjustmentsTabVM,
                m_metadataTabVM,
                m_watermarkControlViewModel
            };

            foreach (var vm in viewmodels.NoNulls()) 
                Tabs.Add(vm);

            SetupTabs(argHideWaterMarkTab);
        }


        /// <summary>
        /// The watermark tab is removed when watermark recipes are not available or when hiding is
        /// requested; the metadata tab is removed when IPTC keywords are not available. Removing a
        /// tab that is not in the collection leaves the collection unchanged.
        /// </summary>
        public void SetupTabs(bool argHideWaterMarkTab)
        {
            if (!Caps.Has(Feature.WatermarkRecipes) || (argHideWaterMarkTab && m_watermarkControlViewModel != null))
            {
                Tabs.Remove(m_watermarkControlViewModel);
            }

            if (!Caps.Has(Feature.IptcKeywords) && m_metadataTabVM != null)
            {
                Tabs.Remove(m_metadataTabVM);
            }
        }
    }
}
