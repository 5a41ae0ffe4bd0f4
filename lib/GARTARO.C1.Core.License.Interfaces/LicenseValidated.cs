namespace GARTARO.C1.Core.License.Interfaces
{
    /// <summary>
    /// Posted on the message bus when the licence validator has validated the licence.
    /// </summary>
    public class LicenseValidated
    {
    }
}
