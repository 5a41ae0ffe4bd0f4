namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// Interface to break dependency of Command class to workspace commands  
    /// </summary>
    public interface IWorkspaceCommands
    {
        /// <summary>
        /// The single command for placing tool panels in the workspace.
        /// </summary>
        Command ToolsPlace { get; }
    }
}
