namespace GARTARO.C1.ViewModels.DestinationNaming
{
    /// <summary>
    /// Edits a naming format in the token dialog.
    /// </summary>
    public interface ITokenEditor
    {
        /// <summary>
        /// Shows the dialog on <paramref name="argFormat"/>; true when the user confirmed it.
        /// </summary>
        bool Edit(string argFormat);

        /// <summary>
        /// The format as the user confirmed it.
        /// </summary>
        string ReturnValue { get; }
    }
}
