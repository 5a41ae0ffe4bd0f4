using System;

namespace GARTARO.C1.Framework.TestFrameworkServiceLocator
{
    /// <summary>
    /// Marks a class whose instances the UI test framework may look up: by the class itself
    /// (<see cref="Register"/>), by its interfaces (<see cref="RegisterInterface"/>), and whether
    /// several instances may be merged under one entry (<see cref="IsMergeable"/>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class TestFrameworkServiceLocatableAttribute : Attribute
    {
        public TestFrameworkServiceLocatableAttribute(bool register = true, bool registerInterface = false, bool isMergeable = true)
        {
            Register = register;
            RegisterInterface = registerInterface;
            IsMergeable = isMergeable;
        }

        public bool Register { get; }

        public bool RegisterInterface { get; }

        public bool IsMergeable { get; }
    }
}
