using System;

namespace GARTARO.C1.Framework.Messaging
{
    /// <summary>
    /// A message subscriber known to the bus by a fixed id.
    /// </summary>
    public interface IIdentifiable
    {
        Guid Id { get; }
    }
}
