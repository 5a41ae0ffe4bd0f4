using System.Collections.Generic;

namespace GARTARO.C1.ModelEntities
{
    /// <summary>
    /// A set of named adjustment values.
    /// </summary>
    public interface IPropertySet
    {
        bool TryGetValue<T>(string argPropertyName, out T argValue);

        IEnumerable<string> GetSetKeys();
    }
}
