using System;
using System.Collections.Generic;

namespace GARTARO.C1.Framework
{
    /// <summary>
    /// Collects disposables and dispose actions and disposes them all at once, in the order they were added.
    /// </summary>
    public sealed class DisposableComposite : IDisposable
    {
        private readonly List<Action> m_disposeActions = new();

        public void Add(Action argDisposeAction)
        {
            m_disposeActions.Add(argDisposeAction);
        }

        public void Add(params IDisposable[] argDisposables)
        {
            foreach (var disposable in argDisposables)
            {
                m_disposeActions.Add(disposable.Dispose);
            }
        }

        public void Dispose()
        {
            var actions = m_disposeActions.ToArray();
            m_disposeActions.Clear();
            foreach (var action in actions)
            {
                action();
            }
        }
    }
}
