namespace GARTARO.C1.Common.DestinationNaming
{
    /// <summary>
    /// A token of a naming format that stands for a name of the image.
    /// </summary>
    public class NameToken : IToken
    {
        private readonly NameTokenType m_type;

        public NameToken(NameTokenType argType)
        {
            m_type = argType;
        }

        /// <summary>
        /// The token as it is written in a naming format: its type in brackets, such as "[Name]".
        /// </summary>
        public string StringToken => $"[{m_type}]";
    }
}
