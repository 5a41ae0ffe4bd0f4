/*
 * Builds the tooltip texts of a style from its settings and state. Setting keys are translated by
 * the localizer, and the style's source by the preset path translator. Each property rebuilds its
 * text on every access. The contained-settings texts list the style's own keys, with or without
 * the shift tip. The active-and-overwritten text lists state labels and the active and overwritten
 * settings from the StyleStateInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARTARO.C1.Core;
using GARTARO.C1.Localization;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Styles
{
    public class StyleToolTip : IStyleTooltip
    {
        [NotNull]
        private readonly IStyle m_style;

        [NotNull]
        private readonly ILocalizer m_localizer;
        
        [NotNull]
        private readonly IPresetPathTranslator m_presetPathTranslator;

        public StyleToolTip([NotNull] IStyle argStyle, [NotNull] StyleStateInfo argStyleStateInfo, [NotNull] ILocalizer argLocalizer, [NotNull] IPresetPathTranslator argPresetPathTranslator)
        {
            this.m_style = argStyle;
            this.m_localizer = argLocalizer;
            this.m_presetPathTranslator = argPresetPathTranslator;
            this.StyleStateInfo = argStyleStateInfo;
        }

        [NotNull]
        private StyleStateInfo StyleStateInfo { get; }

        public string ContainedSettings => GenerateContainedSettingsToolTip(m_style, true);

        public string ContainedSettingsWithoutApplyToMultipleTip => GenerateContainedSettingsToolTip(m_style, false);

        public string ActiveAndOverwrittenSettings => GenerateActiveAndOverwrittenSettingsToolTipText(m_style, this.StyleStateInfo);

        private string GenerateContainedSettingsToolTip([NotNull] IStyle argStyle, bool argDoIncludeApplyToMultipleTip)
        {
            StringBuilder sb = new StringBuilder(I18N.STYLES_TOOLTIP_SETTINGS);
            // Special style properties are left out of the listed settings.
            var allowedSetsKeys = argStyle.GetSetKeys().Except(StyleBase.SpecialStyleProperties);

            // The list begins with a newline, so the settings start on the line after the header;
            // with no keys only the header remains.
            sb.Append(GetTranslatedListOfSettings(allowedSetsKeys));

            if (argDoIncludeApplyToMultipleTip)
            {
                // Two line breaks put a blank line between the list and the shift tip.
                sb.AppendLine();
                sb.AppendLine();
                sb.Append(I18N.SHIFT_APPLIES_TO_MULTIPLE);
            }

            return sb.ToString();
        }

        private string GenerateActiveAndOverwrittenSettingsToolTipText([NotNull] IStyle argStyle, [NotNull] StyleStateInfo argStyleStateInfo)
        {
            StringBuilder builder = new StringBuilder();

            string toolTipHeader = m_presetPathTranslator.TranslatePresetPath(argStyle.StyleSource);
            // Doubled ampersands become single ones; a null path stays null, and the header line
            // then holds just the label and a space.
            toolTipHeader = toolTipHeader?.Replace("&&", "&");

            builder.AppendLine(I18N.STYLE_TYPE + @" " + toolTipHeader);

            List<string> overrideTypes = new List<string>();
            // Fully overwritten wins over partially, so at most one of these labels appears,
            // unlike StyleCommentFormatter, which uses one label for both.
            if (argStyleStateInfo.FullyOverwritten)
            {
                overrideTypes.Add(I18N.STYLE_FULLY_OVERRIDDEN);
            }
            else if (argStyleStateInfo.PartiallyOverwritten)
            {
                overrideTypes.Add(I18N.STYLE_PARTIALLY_OVERRIDDEN);
            }

            if (argStyle.IsModified)
            {
                overrideTypes.Add(I18N.STYLE_ADJUSTED);
            }

            if (!argStyleStateInfo.ContainedInLibrary)
            {
                overrideTypes.Add(I18N.STYLE_CONTAINED_IN_VARIANT);
            }

            // The state line is written only when at least one label applies, with labels joined
            // by commas, e.g. partially overridden, adjusted.
            if (overrideTypes.Count > 0)
            {
                builder.AppendLine(@"" + I18N.STYLE_STATE + @" " + String.Join(", ", overrideTypes.ToArray()));
            }


            var activeSettingsNames = GetTranslatedListOfSettings(argStyleStateInfo.ActiveSettings);

            // An empty result means there are no active settings, so the whole section is left
            // out.
            if (!string.IsNullOrEmpty(activeSettingsNames))
            {
                builder.Append(I18N.STYLES_TOOLTIP_ACTIVE);
                builder.AppendLine(activeSettingsNames);
            }

            var inactiveSettingsNames = GetTranslatedListOfSettings(argStyleStateInfo.OverwrittenSettings);

            if (!string.IsNullOrEmpty(inactiveSettingsNames))
            {
                builder.Append(I18N.STYLES_TOOLTIP_INACTIVE);
                builder.AppendLine(inactiveSettingsNames);
            }

            // remove last newline
            var newLine = Environment.NewLine;
            // The builder always holds the header line, so it is at least one newline long and
            // this range is valid; only the final newline is trimmed.
            if (builder.ToString(builder.Length - newLine.Length, newLine.Length) == Environment.NewLine)
                builder.Remove(builder.Length - newLine.Length, newLine.Length);

            return builder.ToString();
        }


        private string GetTranslatedListOfSettings([NotNull] IEnumerable<string> argSettings)
        {
            List<string> translatedSettingsNames = new List<string>();

            foreach (var setting in argSettings)
            {
                translatedSettingsNames.Add(m_localizer.GetValueName(setting));
            }
            
            // Duplicates are dropped after translation, so keys with the same translated name
            // appear once; every third name from index 0 gets a leading newline, e.g. A, B, C, D
            // gives newline A, B, C, newline D.
            var translatedSettingsWithNewlinesAdded = translatedSettingsNames.Distinct()
                .Select((s, i) => i % 3 == 0 ? Environment.NewLine + s : s)
                .ToArray();

            return string.Join(", ", translatedSettingsWithNewlinesAdded);
        }
    }
}
