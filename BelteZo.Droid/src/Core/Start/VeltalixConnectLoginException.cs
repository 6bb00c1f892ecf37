using System;

namespace BelteZo.Api.Api.Token.Exceptions
{
    /// <summary>
    /// A failure of the web sign-in (the sign-in page reported an error, or its redirect carried
    /// no usable code), logged by the login screen.
    /// </summary>
    public class VeltalixConnectLoginException : Exception
    {
        public VeltalixConnectLoginException(string message) : base(message)
        {
        }
    }
}
