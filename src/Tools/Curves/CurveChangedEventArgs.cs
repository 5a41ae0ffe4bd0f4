using System;

namespace GARTARO.C1.ViewModels.Tools.Curves
{
	/// <summary>
	///   Event arguments used for the <see cref="CurvesControlViewModel.CurveChanged"/> event.
	/// </summary>
	public class CurveChangedEventArgs : EventArgs
	{
		/// <summary>
		///   Constructs a new instance of the <see cref="CurveChangedEventArgs" />.
		/// </summary>
		/// <param name="argCurveChange">The curve change.</param>
		public CurveChangedEventArgs(CurveChange argCurveChange)
		{
			CurveChange = argCurveChange;
		}
		
		/// <summary>Gets the curve change event. </summary>
		public CurveChange CurveChange { get; }
	}
}
