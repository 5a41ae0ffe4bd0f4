namespace GARTARO.C1.ViewModels.CursorTools
{
    /// <summary>
    /// Posted when another cursor tool becomes active.
    /// </summary>
    public class ActiveCursorToolChangedMessage
    {
        public ActiveCursorToolChangedMessage(CursorTool argActiveTool)
        {
            ActiveTool = argActiveTool;
        }

        public CursorTool ActiveTool { get; }
    }
}
