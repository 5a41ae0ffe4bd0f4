namespace GARTARO.C1.ViewModels.Menu
{
    /// <summary>
    /// A style or preset applied to the picture, with the entry that removes it.
    /// </summary>
    public class AppliedPresetMenuItemViewModel : NamedMenuItemViewModel
    {
        public AppliedPresetMenuItemViewModel(
            string argDisplayName,
            RemovePresetMenuItemViewModel argRemoveItem,
            bool argIsStyle,
            bool argPartiallyOverwritten,
            string argToolTip,
            string argComment)
            : base(argDisplayName, true)
        {
            RemoveItem = argRemoveItem;
            IsStyle = argIsStyle;
            PartiallyOverwritten = argPartiallyOverwritten;
            ToolTip = argToolTip;
            Comment = argComment;
        }

        public RemovePresetMenuItemViewModel RemoveItem { get; }

        public bool IsStyle { get; }

        public bool PartiallyOverwritten { get; }

        public string ToolTip { get; }

        /// <summary>
        /// The state labels shown beside the name, e.g. " Adjusted".
        /// </summary>
        public string Comment { get; }
    }
}
