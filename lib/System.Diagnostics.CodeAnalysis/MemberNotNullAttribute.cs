namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>
    /// The listed members are not <c>null</c> when the marked method or property returns; the
    /// nullable analysis reads it. .NET Framework lacks this type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    internal sealed class MemberNotNullAttribute : Attribute
    {
        public MemberNotNullAttribute(params string[] members)
        {
            Members = members;
        }

        public string[] Members { get; }
    }
}
