/*
 * Guards another IResetter. Reset and StopPreviewingReset each call the predicate first and
 * forward to the inner resetter only when it returns true at that moment.
 */
using System;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
	public class ConditionalResetter : IResetter
	{
		[NotNull]
		private readonly IResetter m_innerResetter;
		[NotNull]
		private readonly Func<bool> m_canReset;

		public ConditionalResetter([NotNull] IResetter argInnerResetter, [NotNull] Func<bool> argCanReset)
		{
			m_innerResetter = argInnerResetter;
			m_canReset = argCanReset;
		}

		public void Reset()
		{
			if (!m_canReset()) return;
			m_innerResetter.Reset();
		}

		public void StopPreviewingReset()
		{
			if (!m_canReset()) return;
			m_innerResetter.StopPreviewingReset();
		}
	}
}
