using System.Collections.Generic;

namespace GARTARO.C1.Framework.Messaging
{
    /// <summary>
    /// Handles the messages of type <typeparamref name="TMessage"/> whose key is one of <see cref="KeyFilter"/>.
    /// </summary>
    public interface IHandleKeyedMessage<in TMessage, TKey> : IHandleMessage<TMessage>
    {
        IEnumerable<TKey> KeyFilter { get; }
    }
}
