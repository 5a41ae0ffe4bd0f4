using System;
using System.Windows;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.ViewModels.CursorTools;
using GARTARO.C1.Framework;
using GARTARO.C1.ViewModels.Tools.Levels;
using GARTARO.C1.Framework.TestFrameworkServiceLocator;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.Tools.Curves
{
	/// <summary>
	///   This class is the view model for the Curves tool control.
	/// </summary>
	[TestFrameworkServiceLocatable]
	public class CurvesToolViewModel : ToolContentViewModelBase
	{
		/// <summary>
		/// Curve points are in 0 to 1. Labels show them scaled to this range, so 0.5 gives 127.5,
		/// which Math.Round makes 128.
		/// </summary>
		private const int c_sliderValueMax = 255;
		private const int c_sliderValueMin = 0;

		/// <summary>
		/// Once set, this is never cleared. A later null clamp keeps the previous value.
		/// </summary>
		private Point? m_clampingPoint;

		private const string c_pointsProperty = "Points";
		private readonly Func<bool> m_getEnabled;
		private ICaptureOneDocument m_document;
		private bool                m_lumaNotSupported;

		/// <summary>
		///   Gets a value indicating whether the enabled property has been enabled on the curve tool control.
		/// </summary>
		public bool Enabled => m_getEnabled();

		/// <summary>
		///   Gets the ColorChannelSelectorViewModel. This is the object that selects the channel for the curve. It exposes various properties that allow you to
		///   manipulate the color channels.
		/// </summary>
		public ColorChannelSelectorViewModel ChannelSelectorVm { get; }

		/// <summary>
		///   Gets the view model for controlling the Curves control.
		/// </summary>
		public ICurvesControlViewModel CurvesControlVm { get; }

		/// <summary>
		///   Gets or sets the Document
		/// </summary>
		public ICaptureOneDocument Document
		{
			get => m_document;
			set
			{
				m_document = value;
				// Forwarded to the control view model without raising a change notification.
				CurvesControlVm.Document = m_document;
			}
		}

		/// <summary>
		///   Gets or sets the ShownCursorTool.
		/// </summary>
		public CursorTool ShownCursorTool
		{
			get => m_shownCursorTool;
			set => NotifyIfValueChanged(value, ref m_shownCursorTool);
		}
		
		/// <summary>
		///   Gets the label for the input field (the selected point in the graph x-axis)
		/// </summary>
		public int LabelInput { get; private set; }

		/// <summary>
		///   Gets the label for the output field (the selected point in the graph y-axis)
		/// </summary>
		public int LabelOutput { get; private set; }

		/// <summary>
		///   Gets or sets whether or not luma curve selection is supported by the active document.
		/// </summary>
		public bool LumaNotSupported
		{
			get => m_lumaNotSupported;
			set => NotifyIfValueChanged(value, ref m_lumaNotSupported);
		}

		/// <summary>
		///   Per the spec, the text that should be shown when luma is not supported.
		/// </summary>
		public string LumaNotSupportedText { get; }

		/// <summary>
		/// Field initialisers run before the constructor body, so the point picker is the tool
		/// shown first.
		/// </summary>
		private CursorTool m_shownCursorTool = CursorTool.CurvePointPicker;


		/// <summary>
		///   Constructs a new instance of the <see cref="CurvesToolViewModel" />.
		/// </summary>
		public CurvesToolViewModel(ICurvesControlViewModel argCurvesControlViewModel, ColorChannelSelectorViewModel argColorChannelSelectorViewModel,
			Func<bool> argGetEnabled, string argLumaNotSupportedText)
		{
			CurvesControlVm = argCurvesControlViewModel;
			ChannelSelectorVm = argColorChannelSelectorViewModel;
			m_getEnabled = argGetEnabled;
			LumaNotSupportedText = argLumaNotSupportedText;

			ChannelSelectorVm.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == nameof(ColorChannelSelectorViewModel.Channel))
				{
					// Keeps the control view model's channel in step with the selector.
					UpdateHistogramColorChannel();
				}
			};

			CurvesControlVm.PropertyChanged += (s, e) =>
			{
				// Null arguments or a null name (meaning all properties changed) do not refresh
				// the labels.
				if (e?.PropertyName == null) return;
				
				if (string.Equals(e.PropertyName, c_pointsProperty))
					SetLabelsValues();
			};
			
			// The handler above only covers later changes, so the starting channel is pushed here.
			UpdateHistogramColorChannel();
			CurvesControlVm.UpdateCurvesUpdateValues += OnUpdateCurvesUpdateValues;
		}


		/// <summary>
		///   Updates the labels for the input and output values of the currently selected curve points. If no curve point is selected, the values will get set to
		///   zero.
		/// </summary>
		public void SetLabelsValues()
		{
			var  selectedPoint = CurvesControlVm.GetSelectedPoint();
			// With no selected point, the labels keep their previous values.
			if (!selectedPoint.HasValue) return;
			SetLabelsValues(selectedPoint.Value, false);
		}

		/// <summary>
		///   Updates the labels for the input and output values of the currently selected curve points. If no curve point is selected, it uses the mouse location
		///   and calculates which curve node it lies on.
		/// </summary>
		/// <param name="argPointer">The location of the pointer on the curve canvas.</param>
		/// <param name="argButtonMousePressed">Whether the mouse button was pressed.</param>
		public void SetLabelsValues(Point argPointer, bool argButtonMousePressed)
		{
			Point selectedPoint;

			if (!argButtonMousePressed)
			{
				// While hovering, only the pointer's X is used, mapped onto the curve. A pressed
				// button takes the pointer position as it is.
				selectedPoint = CurvesControlVm.GetPointForPreview(argPointer.X);
			}
			else
			{
				selectedPoint = argPointer;
			}

			if (m_clampingPoint.HasValue)
			{
				var  clampPoint = m_clampingPoint.Value;
				// The upper bound comes from the clamp point. For a clamp X of 0.8 the limit is
				// 204, so a pointer at 0.9 (229.5) shows 204.
				LabelInput = (int)Math.Round(MathHelper.Clamp(selectedPoint.X * c_sliderValueMax, c_sliderValueMin, clampPoint.X * c_sliderValueMax));
			}
			else
			{
				LabelInput = (int)Math.Round(MathHelper.Clamp(selectedPoint.X * c_sliderValueMax, c_sliderValueMin,  c_sliderValueMax));
			}
			
			//// There could be a weird case we will need to handle where you can type in a clamped value in X and then hover over on the curves control,
			//// which would then reset the value. We are going to roll the dice and go with it for the time being and see if it is a problem. 
			LabelOutput = (int)Math.Round(MathHelper.Clamp(selectedPoint.Y * c_sliderValueMax, c_sliderValueMin, c_sliderValueMax));
			// The label setters do not notify, so both changes are raised here.
			OnPropertyChanged(nameof(LabelInput));
			OnPropertyChanged(nameof(LabelOutput));
		}

		/// <summary>
		///   New enabled value to show on the viewmodel.
		/// </summary>
		public void OnCurveEnabledChanged()
		{
			// Enabled is computed from a delegate, so the owner must call this for bindings to
			// refresh.
			OnPropertyChanged(nameof(Enabled));
		}


		#region Private Helper Methods

		private void OnUpdateCurvesUpdateValues(Point argPoint, bool argButtonPressed, Point? argClampXvalue)
		{
			if (argClampXvalue.HasValue)
			{
				// Only a non-null clamp replaces the stored one.
				m_clampingPoint = argClampXvalue;
			}
			if (CurvesControlVm.NoHiddenPointSelected())
			{
				SetLabelsValues(argPoint, argButtonPressed);
			}
			else
			{
				// The pressed flag is false, so this goes through GetPointForPreview at x = 0. The
				// labels then show the curve's value there, not fixed zeros.
				SetLabelsValues(new Point(0.0, 0.0), false);
			}
		}

		/// <summary>
		///   Called when the sleeping state changes of a View Model
		/// </summary>
		/// <param name="argIsSleeping">True if the View Model is marked sleeping, False if it is not</param>
		protected override void OnSleepingChanged(bool argIsSleeping)
		{
			// The control view model is hidden while this tool sleeps.
			CurvesControlVm.Visible = !argIsSleeping;
		}

		private void UpdateHistogramColorChannel()
		{
			CurvesControlVm.ColorChannel = ChannelSelectorVm.Channel;
		}

		#endregion
	}
}
