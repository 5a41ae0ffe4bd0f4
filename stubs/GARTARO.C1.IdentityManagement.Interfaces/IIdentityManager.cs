// Stand-in for the sign-in service's client (identity management): its declaration only; the program hands in the real one.
using System;
using System.Threading.Tasks;
using GARTARO.C1.IdentityManagement.ActivationResults;
using GARTARO.C1.IdentityManagement.ResponseMessages;

namespace GARTARO.C1.IdentityManagement.Interfaces
{
    /// <summary>
    /// Signs the user in and activates licences through the sign-in service.
    /// </summary>
    public interface IIdentityManager
    {
        /// <summary>
        /// Sends an activation request; <paramref name="argOnError"/> receives the reason of a refusal.
        /// </summary>
        Task<IdentityResponse> Activate(ActivationRequest argRequest, Action<ActivationResponseEnum> argOnError, int argTimeoutInSeconds);

        /// <summary>
        /// Shows the sign-up and log-in page of the sign-in service and waits for its tokens;
        /// <paramref name="argOnError"/> receives each error.
        /// </summary>
        Task<IdentityResponse> InteractiveTokenRequest(Action<IdentityErrorInfo> argOnError, string argUILanguage,
            string argCompanyLicenseKey, int argTimeoutInSeconds);
    }
}
