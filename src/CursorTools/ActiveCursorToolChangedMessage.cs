namespace GARTARO.C1.ViewModels.CursorTools
{
    /// <summary>
    /// Posted on the document's bus when another cursor tool becomes active.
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
