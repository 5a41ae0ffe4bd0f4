using System.Collections.Generic;

namespace GARTARO.C1.Framework.TestFrameworkServiceLocator
{
    /// <summary>
    /// The instances that the test framework can reach while the program runs.
    /// </summary>
    public static class TestFrameworkServiceLocator
    {
        private static readonly List<object> s_instances = new();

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
