using System.Collections.Generic;

namespace GARTARO.C1.Framework.TestFrameworkServiceLocator
{
    /// <summary>
    /// The service locator of the application's UI test framework: the instances that framework can
    /// reach while it drives the application. It is initialized only when that framework runs.
    /// </summary>
    public static class TestFrameworkServiceLocator
    {
        private static readonly List<object> s_instances = new();

        public static bool IsInitialized { get; private set; }

        public static void Register(object argInstance)
        {
            lock (s_instances) s_instances.Add(argInstance);
        }

        /// <summary>
        /// Called when an instance's work is over, so the locator no longer holds it.
        /// </summary>
        public static void Unregister(object argInstance)
        {
            lock (s_instances) s_instances.Remove(argInstance);
        }
    }
}
