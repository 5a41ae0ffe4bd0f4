/*
 * Content view model that carries only a message string set at construction.
 */
namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
	public class ToolMessageViewModel : ToolContentViewModelBase
	{
		public string Message { get; }

		public ToolMessageViewModel(string argMessage)
		{
			Message = argMessage;
		}
	}
}
