/*
 * Builds the menu of currently applied styles, newest first, one entry per applied style. Generate
 * snapshots the applied list once. Convert walks it backwards and hands each style, with the
 * styles applied after it, to ConvertStyleToMenuItem. That method asks the injected callback which
 * keys those later styles overwrite, and uses the answer for the item's tooltip, comment and
 * partially-overwritten flag. The remove, preview-remove and revert actions are closures over the
 * constructor's delegates, so the generator keeps no state of its own.
 */
using GARTARO.C1.Core;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Styles;
using GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Items;
using GARTARO.ResharperAnnotations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu
{
    public class AppliedPresetsMenuGenerator : IMenuGenerator
    {
        /// <summary>
        /// Source of the applied styles, oldest first; called once per Generate.
        /// </summary>
        [NotNull] private readonly Func<IEnumerable<IStyle>> m_getAppliedPresets;
        [NotNull] private readonly Action<IStyle> m_removeStyle;
        [NotNull] private readonly Action<IStyle> m_previewRemoveStyle;
        [NotNull] private readonly Action m_revertPreview;
        /// <summary>
        /// Given a style and the styles applied after it, reports which of its keys they overwrite.
        /// </summary>
        [NotNull] private readonly Func<IStyle, IEnumerable<IStyle>, StyleStateInfo> m_getOverwrittenKeys;
        [NotNull] private readonly StyleTooltipFactory m_tooltipFactory;

        public AppliedPresetsMenuGenerator(
            [NotNull] Func<IEnumerable<IStyle>> argGetAppliedPresets,
            [NotNull] Action<IStyle> argRemoveStyle,
            [NotNull] Action<IStyle> argPreviewRemoveStyle,
            [NotNull] Action argRevertPreview,
            [NotNull] Func<IStyle, IEnumerable<IStyle>, StyleStateInfo> argGetOverwrittenKeys,
            [NotNull] StyleTooltipFactory argToolTipFactory)
        {
            m_getAppliedPresets = argGetAppliedPresets;
            m_removeStyle = argRemoveStyle;
            m_previewRemoveStyle = argPreviewRemoveStyle;
            m_revertPreview = argRevertPreview;
            m_getOverwrittenKeys = argGetOverwrittenKeys;
            m_tooltipFactory = argToolTipFactory;
        }

        public IEnumerable<IMenuItemViewModel> Generate()
        {
            // Materialized so the source is queried once, and Convert can reverse and rescan a
            // fixed sequence.
            IStyle[] appliedStyles = m_getAppliedPresets().ToArray();
            return Convert(appliedStyles);
        }

        /// <summary>
        /// For applied [A, B, C] the loop visits C, B, A: C is checked against no styles, B against
        /// [C], A against [C, B], and the items come out as C, B, A.
        /// </summary>
        private IEnumerable<IMenuItemViewModel> Convert([NotNull] IEnumerable<IStyle> argAppliedStyles)
        {
            List<IMenuItemViewModel> newMenuItems = new List<IMenuItemViewModel>();
            Collection<IStyle> addedStyles = new Collection<IStyle>();

            // traverse in reverse order, so that we can collect styles whose keys are overwritten by newer applied styles
            foreach (IStyle style in argAppliedStyles.Reverse())
            {
                // Picks the first entry in application order with the visited style's UUID, so
                // entries that repeat a UUID are all rendered from that earliest object.
                foreach (IStyle appliedStyle in argAppliedStyles)
                {
                    if (style.UUID != appliedStyle.UUID)
                    {
                        continue;
                    }
                    var menuItem = ConvertStyleToMenuItem(appliedStyle, addedStyles);
                    // create menu items in the right order
                    newMenuItems.Add(menuItem);
                    break;
                }

                // Added only after the item is built, so a style is never counted among the styles
                // above itself.
                addedStyles.Add(style);
            }

            return newMenuItems;
        }

        private IMenuItemViewModel ConvertStyleToMenuItem(
            [NotNull] IStyle argAppliedStyle,
            [NotNull] IEnumerable<IStyle> argStylesAbove)
        {
            // The remove and preview actions capture this style, so they act on it whenever the
            // item fires them.
            RemovePresetMenuItemViewModel removeModel = new RemovePresetMenuItemViewModel(
                I18N.STYLE_REMOVE,
                () => { m_removeStyle(argAppliedStyle); },
                () => { m_previewRemoveStyle(argAppliedStyle); },
                m_revertPreview);

            var overwrittenKeys = m_getOverwrittenKeys(argAppliedStyle, argStylesAbove);
            var toolTip = m_tooltipFactory.CreateTooltip(argAppliedStyle, overwrittenKeys);
            string comment = StyleCommentFormatter.GenerateComment(overwrittenKeys, argAppliedStyle.IsModified);

            return new AppliedPresetMenuItemViewModel(
                argAppliedStyle.DisplayName,
                removeModel,
                argAppliedStyle.IsStyle,
                overwrittenKeys.PartiallyOverwritten,
                toolTip.ActiveAndOverwrittenSettings,
                comment);
        }
    }
}
