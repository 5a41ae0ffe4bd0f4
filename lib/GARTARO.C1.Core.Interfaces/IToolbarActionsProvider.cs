namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// The tools of the main toolbar, by their item ids.
    /// </summary>
    public interface IToolbarActionsProvider
    {
        bool ToolExistsInToolbar(string argToolId);

        void InsertToolInToolbar(string argToolId, int argPosition);

        /// <summary>
        /// Shows or hides the error mark on the live-sharing tool's icon.
        /// </summary>
        void UpdateLiveToolStatusIcon(bool argShowError);
    }
}
