namespace GARTARO.C1.ViewModels.Commands
{
    /// <summary>
    /// An advanced command shortcut as stored in the settings: the group by its name and the key as
    /// its integer code.
    /// </summary>
    public class SerializedAdvancedCommandShortcut
    {
        public string Group { get; set; }
        public string Item { get; set; }
        public string ItemText { get; set; }
        public int Shortcut { get; set; }
    }
}
