/*
 * Provides one shared content view model with no members, exposed through Instance; the private
 * constructor blocks other instances.
 */
namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
	public sealed class EmptyInspectorToolContentViewModel : IInspectorToolContentViewModel
	{
		public static IInspectorToolContentViewModel Instance { get; } = new EmptyInspectorToolContentViewModel();

		private EmptyInspectorToolContentViewModel()
		{
		}
	}
}
