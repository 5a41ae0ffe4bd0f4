/*
 * Wraps a menu generator for preset items. Each GeneratePresetMenuItems call asks the generator
 * again, so the items reflect its state at the time of the call.
 */
namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
	using System.Collections.Generic;
	using GARTARO.C1.ViewModels.Menu;
	using GARTARO.ResharperAnnotations;

	public class PresetsMenuViewModel
	{
		[NotNull]
		private readonly IMenuGenerator m_presetsMenuGenerator;

		public PresetsMenuViewModel([NotNull] IMenuGenerator argPresetsMenuGenerator)
		{
			m_presetsMenuGenerator = argPresetsMenuGenerator;
		}

		public IEnumerable<IMenuItemViewModel> GeneratePresetMenuItems()
		{
			return m_presetsMenuGenerator.Generate();
		}
	}
}
