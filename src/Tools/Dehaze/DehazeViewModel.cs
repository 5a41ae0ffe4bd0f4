/*
 * Keeps the dehaze tool's view state (enabled flag, auto or manual mode, colour patch brush) in
 * step with the primary variant that the presenter exposes. Presenter property changes and
 * sleeping changes go through HandleVariantIsEnabledChanged, which reads the enabled state and,
 * when enabled, works out the mode and patch colour from the active local-adjustment layer or the
 * variant. Choosing a mode writes back to the model: auto stores the undefined haze colour, and
 * manual copies in the calculated colour. If no colour has been calculated yet, manual mode posts
 * a calculation request and sets a flag, and the next keyed message retries manual mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using GARTARO.C1.Common;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Dehaze;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.Framework.TestFrameworkServiceLocator;
using GARTARO.C1.ImageCoreWrapper.Dehaze;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Presenters;

namespace GARTARO.C1.ViewModels.Tools.Dehaze
{
	/// <summary>
	///   Dehaze Tool View Model
	/// </summary>
	[TestFrameworkServiceLocatable]
	public class DehazeViewModel : ToolContentViewModelBase, IHandleKeyedMessage<PrimaryVariantPropertyChangedMessage, string>, IIdentifiable
	{
		#region Private Fields

		/// <summary>
		/// Supplies both the primary variant and the Enabled state, and its PropertyChanged event
		/// triggers a full refresh.
		/// </summary>
		private readonly IPrimaryVariantPropertyPresenter<ColorRGB>
			m_enableStatePresenter;

		/// <summary>
		/// Maps a model haze colour to the colour shown in the patch, given the variant it belongs
		/// to.
		/// </summary>
		private readonly Func<ICoreVariant, ColorRGB, ColorRGB> m_convertHazeColorToDisplayColor;

		/// <summary>
		/// Invoked only after the model has been switched to manual mode.
		/// </summary>
		private readonly Action m_selectHazePicker;

		/// <summary>
		/// Set when manual mode needs a calculated colour that is still undefined; the next handled
		/// message clears it and runs SetModelToManual again.
		/// </summary>
		private bool m_calculatedHazeColorRequestedByManual;

		private static readonly LocalizedDehazeMode s_autoMode = new LocalizedDehazeMode(DehazeMode.Auto, Localize.DEHAZE_COLORMODE_AUTO);

		private static readonly LocalizedDehazeMode s_manualMode = new LocalizedDehazeMode(DehazeMode.Manual, Localize.DEHAZE_COLORMODE_MANUAL);
		
		private bool m_isEnabled;

		/// <summary>
		/// HandleVariantIsEnabledChanged and UpdateHazeColor write this field directly and raise
		/// the notification themselves, so the SelectedDehazeMode setter's model writes don't run
		/// for those changes.
		/// </summary>
		private LocalizedDehazeMode m_selectedDehazeMode;

		#endregion

		#region IHandleKeyedMessage<PrimaryVariantPropertyChangedMessage,string> Implementation

		/// <summary>
		/// Only changes to these two property keys reach Handle.
		/// </summary>
		IEnumerable<string> IHandleKeyedMessage<PrimaryVariantPropertyChangedMessage, string>.KeyFilter { get; }
			= new[] { DehazePropertiesProvider.DehazeColorPropertyName, DehazePropertiesProvider.CalculatedDehazeColorPropertyName };

		/// <summary>
		/// Gets the ToolId of this tool.
		/// </summary>
		public Guid Id { get; } = ToolId;

		#endregion

		/// <summary>
		/// Identifies the dehaze tool on the message bus; every instance shares it.
		/// </summary>
		public static readonly Guid ToolId = Guid.NewGuid();

		#region Constructor

		/// <summary>
		/// Starts in the state the presenter shows and follows its changes.
		/// </summary>
		public DehazeViewModel(IPrimaryVariantPropertyPresenter<ColorRGB> argEnableStatePresenter,
			Func<ICoreVariant, ColorRGB, ColorRGB> argConvertHazeColorToDisplayColor, Action argSelectHazePicker)
		{
			m_enableStatePresenter = argEnableStatePresenter;
			m_convertHazeColorToDisplayColor = argConvertHazeColorToDisplayColor;
			m_selectHazePicker = argSelectHazePicker;
			DehazeModes = new List<LocalizedDehazeMode> { s_autoMode, s_manualMode };
			// Auto is the starting mode until HandleVariantIsEnabledChanged below reads the real
			// state.
			m_selectedDehazeMode = s_autoMode;
			m_enableStatePresenter.PropertyChanged += OnEnableStatePresenterPropertyChanged;
			HandleVariantIsEnabledChanged();
		}

		#endregion

		#region Public Properties

		/// <summary>Gets or sets a value indicating whether the dehaze is enabled or not. </summary>
		public bool IsEnabled
		{
			get
			{
				return m_isEnabled;
			}
			set
			{
				NotifyIfValueChanged(value, ref m_isEnabled);
			}
		}

		/// <summary>Gets the dehaze modes.</summary>
		public List<LocalizedDehazeMode> DehazeModes { get; }

		/// <summary>Gets or sets the selected dehaze mode.</summary>
		public LocalizedDehazeMode SelectedDehazeMode
		{
			get
			{
				return m_selectedDehazeMode;
			}
			set
			{
				// Selecting the mode that is already selected writes nothing to the model.
				if (!NotifyIfValueChanged(value, ref m_selectedDehazeMode))
				{
					return;
				}

				if (m_selectedDehazeMode.Mode == DehazeMode.Auto)
				{
					SetModelToAuto();
					return;
				}

				// The model is updated before the picker is selected.
				SetModelToManual();
				m_selectHazePicker();
			}
		}

		private void SetModelToManual()
		{
			if (!(m_enableStatePresenter.PrimaryVariant is ICoreVariant variant))
			{
				return;
			}

			CoreLocalAdjustmentsLayer activeLayer = variant.LocalAdjustmentsLayers.ActiveLayer;

			// With no calculated colour a request is posted instead. Otherwise the calculated
			// colour becomes the dehaze colour, on the variant or on the active layer.
			if (variant.CalculatedDehazeColor == DehazeOperations.UndefinedHazeColor)
			{
				RequestCalculatedHazeColor(variant);
			}
			else if (activeLayer == null)
			{
				variant.DehazeColor = variant.CalculatedDehazeColor;
			}
			else
			{
				// The layer receives the variant's calculated colour, read through GetValue, not a
				// colour stored on the layer.
				activeLayer.SetValue(DehazePropertiesProvider.DehazeColorPropertyName,
					variant.GetValue<ColorRGB>(DehazePropertiesProvider.CalculatedDehazeColorPropertyName));
			}
		}

		private void RequestCalculatedHazeColor(ICoreVariant argVariant)
		{
			m_calculatedHazeColorRequestedByManual = true;
			// Unlike RecalculateHazeColor, this passes -1 for both layer indices and false for the
			// last argument.
			var command = new CalculateDehazeAutoColorMessage(argVariant, -1, -1, false);
			// With no document nothing is posted, but the flag stays set until a later message
			// arrives.
			argVariant.Document?.MessageBus.Post(command);
		}

		private void SetModelToAuto()
		{
			if (!(m_enableStatePresenter.PrimaryVariant is ICoreVariant variant))
			{
				return;
			}

			CoreLocalAdjustmentsLayer activeLayer = variant.LocalAdjustmentsLayers.ActiveLayer;

			// Auto mode is recorded as the undefined haze colour, on the active layer if there is
			// one, otherwise on the variant.
			if (activeLayer == null)
			{
				variant.DehazeColor = DehazeOperations.UndefinedHazeColor;
			}
			else
			{
				activeLayer.SetValue(DehazePropertiesProvider.DehazeColorPropertyName, DehazeOperations.UndefinedHazeColor);
			}
		}

		/// <summary>Gets the color of the haze.</summary>
		public System.Windows.Media.Brush HazeColor { get; set; }

		/// <summary>Gets whether the color patch should be displayed. </summary>
		public bool ShowColorPatch => m_enableStatePresenter.Enabled;

		#endregion

		void IHandleMessage<PrimaryVariantPropertyChangedMessage>.Handle(PrimaryVariantPropertyChangedMessage argMessage)
		{
			// The retry copies the calculated colour if it is now defined, or posts another
			// request and sets the flag again.
			if (m_calculatedHazeColorRequestedByManual)
			{
				m_calculatedHazeColorRequestedByManual = false;
				SetModelToManual();
			}

			// Every change of the dehaze colour or the calculated colour refreshes both the selected
			// mode and the colour patch.
			UpdateHazeColor();
		}

		#region Protected Methods

		/// <summary>
		///   Called when the sleeping state changes of a View Model
		/// </summary>
		/// <param name="argIsSleeping">True if the View Model is marked sleeping, False if it is not</param>
		protected override void OnSleepingChanged(bool argIsSleeping)
		{
			// Refreshes before the base call, and also on waking, so changes missed while sleeping
			// are picked up.
			HandleVariantIsEnabledChanged();

			base.OnSleepingChanged(argIsSleeping);
		}

		#endregion

		#region Private Methods

		private void OnEnableStatePresenterPropertyChanged(object argSender, PropertyChangedEventArgs argArgs)
		{
			HandleVariantIsEnabledChanged();
		}

		private void HandleVariantIsEnabledChanged()
		{
			// Nothing is refreshed while sleeping; OnSleepingChanged calls this method again.
			if (IsSleeping)
			{
				return;
			}

			IsEnabled = m_enableStatePresenter.Enabled;

			if (IsEnabled)
			{
				UpdateHazeColor();
			}
			else
			{
				// When disabled the view shows auto, but the model is left unchanged.
				m_selectedDehazeMode = s_autoMode;
			}

			NotifyChange(nameof(SelectedDehazeMode));
			NotifyChange(nameof(ShowColorPatch));
		}

		private void UpdateHazeColor()
		{
			if (!(m_enableStatePresenter.PrimaryVariant is ICoreVariant variant))
			{
				return;
			}

			(bool isAutoColor, ColorRGB color) = GetActiveHazeColor(variant);
			// A user-set dehaze colour means manual mode; a calculated or auto colour means auto
			// mode.
			if (isAutoColor)
			{
				m_selectedDehazeMode = s_autoMode;

			}
			else
			{
				m_selectedDehazeMode = s_manualMode;
			}
			NotifyChange(nameof(SelectedDehazeMode));

			ColorRGB displayColor = m_convertHazeColorToDisplayColor(variant, color);

			SetHazeColorPatchColor(displayColor);
		}

		/// <summary>
		/// Recalculates the dehaze on the selected variants.
		/// </summary>
		public void RecalculateHazeColor()
		{
			var variant = (ICoreVariant) m_enableStatePresenter.PrimaryVariant;

			if (variant == null)
			{
				return;
			}

			int layerIndex = variant.LocalAdjustmentsLayers.SelectedLayerIndex;
			int layerIndexIgnoringDisabledLayers = variant.LocalAdjustmentsLayers.SelectedLayerIndexIgnoringDisabledLayers;
			// Passes the selected layer's index, both with and without disabled layers counted,
			// and true for the last argument.
			var command = new CalculateDehazeAutoColorMessage(variant, layerIndex, layerIndexIgnoringDisabledLayers, true);
			variant.Document?.MessageBus.Post(command);
		}

		private void SetHazeColorPatchColor(ColorRGB argHazeColor)
		{
			var patchColor = System.Windows.Media.Color.FromRgb(FloatToByte(argHazeColor.R), FloatToByte(argHazeColor.G), FloatToByte(argHazeColor.B));
			 

			HazeColor = new SolidColorBrush(patchColor);
			// Freezing makes the brush read-only so WPF can share it across threads.
			HazeColor.Freeze();

			NotifyChange(nameof(HazeColor));
		}

		private (bool IsAutoColor, ColorRGB Color) GetActiveHazeColor(ICoreVariant argVariant)
		{
			// Lookup order: the layer's dehaze colour, then the layer's calculated colour, then
			// the variant's dehaze colour, then the variant's auto colour. A layer with neither
			// colour falls through to the variant.
			CoreLocalAdjustmentsLayer layer = argVariant.LocalAdjustmentsLayers.ActiveLayer;

			if (layer != null)
			{
				if (DehazePropertiesProvider.TryGetValidDehazeColor(layer, DehazePropertiesProvider.DehazeColorPropertyName,
					out ColorRGB color))
				{
					return (false, color);

				}
				else if (DehazePropertiesProvider.TryGetValidDehazeColor(layer,
					DehazePropertiesProvider.CalculatedDehazeColorPropertyName, out ColorRGB calculatedColor))
				{
					return (true, calculatedColor);
				}
			}

			if (DehazePropertiesProvider.TryGetValidDehazeColor(argVariant, DehazePropertiesProvider.DehazeColorPropertyName, out ColorRGB variantColor))
			{
				return (false, variantColor);
			}
			else
			{
				ColorRGB autoColor = DehazePropertiesProvider.GetVariantAutoDehazeColor(argVariant);
				return (true, autoColor);
			}
		}

		/// <summary>
		/// Scales and truncates: 0.5 gives 127.5, which becomes 127, and 1.0 gives 255.
		/// </summary>
		private byte FloatToByte(float argValue) => (byte) (255f * argValue);

		#endregion
	}
}
