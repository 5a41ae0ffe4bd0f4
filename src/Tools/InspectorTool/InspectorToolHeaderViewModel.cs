/*
 * Backs an inspector tool's header. It holds the optional commands, presets menu and action menu
 * that a tool offers, and each Supports flag is true when the matching piece was supplied. Layer
 * state is forwarded to a layer support object and computed on every read. Bound views therefore
 * see new layer values only when one of the handled messages arrives and its Handle method raises
 * the matching property change notifications.
 */
using System;
using GARTARO.ResharperAnnotations;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Input;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools.InspectorTool.LayerSupport;
using GARTARO.C1.Framework.TestFrameworkServiceLocator;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
	[TestFrameworkServiceLocatable]
	public sealed class InspectorToolHeaderViewModel
		: LockableViewModel
		, IHandleMessage<WorkOnActiveLayersUpdatedMessage>
		, IHandleMessage<LayerCanBeAdjustedUpdatedMessage>
		, IHandleMessage<IsEditableBackgroundSelectedMessage>
	{
		[NotNull]
		private readonly ILayerSupportLogic m_layerSupport;
		[CanBeNull]
		private readonly IActionMenuGenerator m_actionMenuGenerator;

		public InspectorToolHeaderViewModel(
			[NotNull] string argHeader,
			[CanBeNull] IActionMenuGenerator argActionMenuGenerator = null,
			[CanBeNull] ILayerSupportLogic argLayerSupport = null,
			[CanBeNull] ICommand argCopyAdjustments = null,
			[CanBeNull] PresetsMenuViewModel argPresetsMenuGenerator = null,
			[CanBeNull] IToolCommand argAutoAdjust = null,
			[CanBeNull] IToolCommand argPerformReset = null,
			[CanBeNull] ICommand argStopPerformReset = null,
			[CanBeNull] IToolCommand argCustomCommand = null)
		{
			// Falls back to a shared default so the layer properties never dereference null.
			m_layerSupport = argLayerSupport ?? NoVariantLayerSupportLogic.Instance;
			m_actionMenuGenerator = argActionMenuGenerator;
			PresetsMenuViewModel = argPresetsMenuGenerator;
			Header = FormatHeader(argHeader);
			AutoAdjust = argAutoAdjust;
			CopyAdjustments = argCopyAdjustments;
			PerformReset = argPerformReset;
			StopPerformReset = argStopPerformReset;
			CustomCommand = argCustomCommand;
		}

		[CanBeNull]
		public PresetsMenuViewModel PresetsMenuViewModel { get; }

		public string Header { get; }

		[CanBeNull]
		public string HeaderEnhancedTooltipId { get; set; }

		public bool WorkOnActiveLayers => m_layerSupport.WorkOnActiveLayers();
		public bool CanLayerBeAdjusted => m_layerSupport.CanLayerBeAdjusted();
		public bool CanReset => m_layerSupport.CanReset();
		public bool IsEditableBackgroundSelected => m_layerSupport.IsEditableBackgroundSelected();

		public bool SupportsAutoAdjust => null != AutoAdjust;
		public bool SupportsCopyAdjustments => null != CopyAdjustments;
		public bool SupportsPresets => null != PresetsMenuViewModel;
		/// <summary>
		/// Reset counts as supported if either the perform command or the stop command was given.
		/// </summary>
		public bool SupportsReset => null != PerformReset || null != StopPerformReset;
		/// <summary>
		/// True only when there is a generator and it reports at least one item.
		/// </summary>
		public bool SupportsActionMenu => null != m_actionMenuGenerator && m_actionMenuGenerator.HasItems;
		public bool SupportsCustomCommand => null != CustomCommand;

		[CanBeNull]
		public ICommand CopyAdjustments { get; }

		[CanBeNull]
		public IToolCommand AutoAdjust { get; }

		[CanBeNull]
		public IToolCommand PerformReset { get; }

		[CanBeNull]
		public ICommand StopPerformReset { get; }

		[CanBeNull]
		public IToolCommand CustomCommand { get; }

		public IEnumerable<IMenuItemViewModel> GenerateActionMenuItems()
		{
			// Without a generator the menu is an empty sequence rather than null.
			if (m_actionMenuGenerator is null)
			{
				return Enumerable.Empty<IMenuItemViewModel>();
			}

			return m_actionMenuGenerator.Generate();
		}

		private string FormatHeader([NotNull] string argHeader)
		{
			// Turns a doubled ampersand into one only when whitespace sits on both sides. For
			// example, "Shadows && Highlights" becomes "Shadows & Highlights", while "A&&B" is
			// left unchanged because the lookarounds require surrounding whitespace.
			return Regex.Replace(argHeader, @"(?<=\s)&&(?=\s)", "&");
		}

		public void Handle(WorkOnActiveLayersUpdatedMessage argMessage)
		{
			OnPropertyChanged(nameof(WorkOnActiveLayers));
		}

		public void Handle(LayerCanBeAdjustedUpdatedMessage argMessage)
		{
			// Both values are read from the layer support object, so a change in whether a layer
			// can be adjusted also re-announces CanReset.
			OnPropertyChanged(nameof(CanLayerBeAdjusted));
			OnPropertyChanged(nameof(CanReset));
		}

		public void Handle(IsEditableBackgroundSelectedMessage argMessage)
		{
			OnPropertyChanged(nameof(IsEditableBackgroundSelected));
			// Also announces PerformReset so that bindings on it read the command again.
			OnPropertyChanged(nameof(PerformReset));
		}
	}
}
