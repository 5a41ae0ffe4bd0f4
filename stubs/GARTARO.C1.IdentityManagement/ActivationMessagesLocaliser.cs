// Stand-in for the sign-in client's error texts: a message naming the service's error code.
using GARTARO.C1.IdentityManagement.ResponseMessages;

namespace GARTARO.C1.IdentityManagement
{
    /// <summary>
    /// Gives the message shown for an error of the sign-in service.
    /// </summary>
    public static class ActivationMessagesLocaliser
    {
        public static string GetErrorMessage(IdentityResponseCode argCode)
        {
            return "Sign-in failed (error " + argCode + ").";
        }
    }
}
