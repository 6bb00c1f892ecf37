/*
 * Turns an API failure answered with 401 into an ApiException carrying the inner failure's message
 * and that status.
 */
using System;
using System.Net;

namespace BelteZo.Base.Services.ErrorManagement.Exceptions
{
    /// <summary>
    /// The API answered 401 Unauthorized.
    /// </summary>
    [Serializable]
    public class UnauthorizedException : ApiException
    {
        public UnauthorizedException( Exception innerException )
            : base(innerException?.Message, innerException)
        {
            // Set here because the ApiException constructors leave StatusCode unset.
            StatusCode = HttpStatusCode.Unauthorized;
        }
    }
}
