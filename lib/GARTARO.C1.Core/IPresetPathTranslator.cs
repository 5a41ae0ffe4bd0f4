namespace GARTARO.C1.Core
{
    /// <summary>
    /// Turns a preset path into the text shown to the user.
    /// </summary>
    public interface IPresetPathTranslator
    {
        string TranslatePresetPath(string argPresetPath);
    }
}
