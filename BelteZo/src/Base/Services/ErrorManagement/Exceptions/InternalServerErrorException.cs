/*
 * Turns an API failure answered with 500 into an ApiException carrying the inner failure's message
 * and that status.
 */
using System;
using System.Net;

namespace BelteZo.Base.Services.ErrorManagement.Exceptions
{
    /// <summary>
    /// The API answered 500 Internal Server Error.
    /// </summary>
    [Serializable]
    public class InternalServerErrorException : ApiException
    {
        /// <summary>
        /// A null innerException gives a null message rather than throwing.
        /// </summary>
        public InternalServerErrorException( Exception innerException )
            : base(innerException?.Message, innerException)
        {
            StatusCode = HttpStatusCode.InternalServerError;
        }
    }
}
