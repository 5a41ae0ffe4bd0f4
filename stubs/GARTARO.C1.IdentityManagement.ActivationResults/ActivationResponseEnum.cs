// Stand-in for the sign-in service's activation result codes: a plain enum.
namespace GARTARO.C1.IdentityManagement.ActivationResults
{
    /// <summary>
    /// Why the sign-in service refused an activation.
    /// </summary>
    public enum ActivationResponseEnum
    {
    }
}
