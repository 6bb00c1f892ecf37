/*
 * Two header kinds for unauthenticated requests: OTP = 0 and Password = 1.
 */
using System.Net.Http.Headers;

namespace BelteZo.Core.Services
{
    public enum UnauthenticatedHeadersType
    { 
        OTP,
        Password
    }
}
