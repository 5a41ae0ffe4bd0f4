using System;

namespace GARTARO.C1.Framework.TestFrameworkServiceLocator
{
    /// <summary>
    /// Marks a class that the test framework's service locator can find.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TestFrameworkServiceLocatableAttribute : Attribute
    {
        /// <param name="register">Is the class itself registered.</param>
        /// <param name="registerInterface">Are the class's interfaces registered.</param>
        public TestFrameworkServiceLocatableAttribute(bool register, bool registerInterface)
        {
            Register = register;
            RegisterInterface = registerInterface;
        }

        /// <summary>
        /// Is the class itself registered.
        /// </summary>
        public bool Register { get; }

        /// <summary>
        /// Are the class's interfaces registered.
        /// </summary>
        public bool RegisterInterface { get; }
    }
}
