using System;

namespace GARTARO.C1.Framework.TestFrameworkServiceLocator
{
    /// <summary>
    /// Marks a class whose instances the test framework's service locator may reach: registered
    /// under the class itself, under its interfaces, or both.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TestFrameworkServiceLocatableAttribute : Attribute
    {
        public TestFrameworkServiceLocatableAttribute(bool register, bool registerInterface)
        {
            Register = register;
            RegisterInterface = registerInterface;
        }

        public bool Register { get; }

        public bool RegisterInterface { get; }
    }
}
