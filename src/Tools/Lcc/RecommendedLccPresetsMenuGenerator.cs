/*
 * Builds the LCC presets menu. It fetches the current preset list, then checks the primary
 * variant, whether it is writable, and its image. If any of these is missing or fails, every
 * preset is listed disabled with a filtered-out tooltip. Otherwise at most five recommended
 * presets appear. Each is enabled when compatible with the image and, if a local adjustment layer
 * is active, also applicable to layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARTARO.C1.Core;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.StylesSupport;
using GARTARO.C1.Framework.NativeInterop.Win32;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Items;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.Lcc
{
	public sealed class RecommendedLccPresetsMenuGenerator : IMenuGenerator
	{
		/// <summary>
		/// Caps the recommended list; presets below the fifth-best match are dropped.
		/// </summary>
		private const int c_numberOfRecommendedToShow = 5;
		[NotNull]
		private readonly Func<IVariant?> m_getPrimaryVariantOrNull;
		[NotNull]
		private readonly Func<bool> m_isVariantWritable;
		[NotNull]
		private readonly Func<IEnumerable<IStyle>> m_getPresets;
		[NotNull]
		private readonly StoredPresetMenuItemFactory m_recommendedPresetMenuItemFactory;

		public RecommendedLccPresetsMenuGenerator(
			[NotNull] Func<IVariant?> argPrimaryVariantOrNull,
			[NotNull] Func<bool> argIsVariantWritable,
			[NotNull] Func<IEnumerable<IStyle>> argGetPresets,
			[NotNull] StoredPresetMenuItemFactory argRecommendedPresetMenuItemFactory)
		{
			m_getPrimaryVariantOrNull = argPrimaryVariantOrNull;
			m_isVariantWritable = argIsVariantWritable;
			m_getPresets = argGetPresets;
			m_recommendedPresetMenuItemFactory = argRecommendedPresetMenuItemFactory;
		}

		public IEnumerable<IMenuItemViewModel> Generate()
		{
			return GenerateRecommended(m_getPresets());
		}

		public IEnumerable<IMenuItemViewModel> GenerateRecommended([NotNull] IEnumerable<IStyle> argAllPresets)
		{
			IVariant? primaryVariant = m_getPrimaryVariantOrNull();
			if (primaryVariant is null || !m_isVariantWritable())
				return argAllPresets.Select(p => CreateDisabledPresetMenuItem(p.DisplayName));

			var image = primaryVariant.Image;
			if (image is null)
				return argAllPresets.Select(p => CreateDisabledPresetMenuItem(p.DisplayName));

			ILocalAdjustmentsLayerCollection? layers = primaryVariant.LocalAdjustmentsLayers;

			IEnumerable<IStyle> recommendedPresets = GetRecommendedPresets(argAllPresets);

			// With no layer collection or no active layer, the layer applicability check is
			// skipped.
			if (layers?.ActiveLayer is null)
			{
				// The Select is lazy, so compatibility is checked when the menu items are
				// enumerated, not here.
				return recommendedPresets
					   .Select(s => s.IsLCCCompatible(image)
							? m_recommendedPresetMenuItemFactory.Convert(s)
							: CreateDisabledPresetMenuItem(s.DisplayName));
			}

			return recommendedPresets
				   .Select(s => StyleUtils.IsStyleApplicableToLayer(s) && s.IsLCCCompatible(image)
						? m_recommendedPresetMenuItemFactory.Convert(s)
						: CreateDisabledPresetMenuItem(s.DisplayName));
		}

		private IEnumerable<IStyle> GetRecommendedPresets(
			[NotNull] IEnumerable<IStyle> argPresets)
		{
			// Reads the variant again instead of taking it as an argument; a null here yields no
			// recommendations.
			IVariant? variant = m_getPrimaryVariantOrNull();
			if (variant is null)
				return Array.Empty<IStyle>();

			// Example: matches A=3, B=0, C=5, D=3 give C first, then A and D ordered by display
			// name, while B is dropped because only positive matches are kept. ToDictionary runs
			// at once and throws on a duplicate preset. The filtering, ordering and Take are
			// deferred until enumeration.
			return argPresets
				   .ToDictionary(
						s => s,
						s => s.GetLCCMatch(variant))
				   .Where(p => p.Value > 0)
				   .OrderByDescending(p => p.Value)
				   .ThenBy(p => p.Key.DisplayName, new StringLogicalComparer())
				   .Take(c_numberOfRecommendedToShow)
				   .Select(p => p.Key);
		}

		private static DisabledPresetMenuItemViewModel CreateDisabledPresetMenuItem(
			string argDisplayName)
		{
			return new DisabledPresetMenuItemViewModel(
				argDisplayName,
				I18N.LCC_PRESET_FILTERED_OUT_TOOLTIP);
		}
	}
}
