namespace GARTARO.C1.Framework.TestFrameworkServiceLocator
{
    /// <summary>
    /// The service locator of the application's UI test framework; it is initialized only when that framework drives the application.
    /// </summary>
    public static class TestFrameworkServiceLocator
    {
        public static bool IsInitialized { get; private set; }
    }
}
