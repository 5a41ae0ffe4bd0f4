/*
 * Adapts two delegates to IResetter: Reset and StopPreviewingReset each invoke the delegate given
 * for them at construction, with no checks or state of their own.
 */
using System;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
	public class ActionResetter : IResetter
	{
		[NotNull]
		private readonly Action m_reset;
		[NotNull]
		private readonly Action m_stopPreviewingReset;

		public ActionResetter([NotNull] Action argReset, [NotNull] Action argStopPreviewingReset)
		{
			m_reset = argReset;
			m_stopPreviewingReset = argStopPreviewingReset;
		}

		public void Reset()
		{
			m_reset();
		}

		public void StopPreviewingReset()
		{
			m_stopPreviewingReset();
		}
	}
}
