using System;
using System.Net;

namespace BelteZo.Base.Services.ErrorManagement.Exceptions
{
    /// <summary>
    /// A request to the API failed. The message is the server's answer (or the failure's message)
    /// and StatusCode the HTTP status when one was received.
    /// </summary>
    [Serializable]
    public class ApiException : Exception
    {
        public HttpStatusCode? StatusCode { get; set; }

        public ApiException( string message )
            : base(message)
        {
        }

        public ApiException( string message, Exception innerException )
            : base(message, innerException)
        {
        }
    }
}
