/*
 * A serializable exception: the first constructor reuses the inner exception's message, or passes
 * null when there is none, and the second takes an explicit message.
 */
using System;

namespace BelteZo.Core.ErrorManagement
{
    [Serializable]
    public class VeltalixConnectTokenException : Exception
    {
        public VeltalixConnectTokenException( Exception innerException = null )
            : base(innerException != null ? innerException.Message : null, innerException)
        {
        }

        public VeltalixConnectTokenException( string message, Exception innerException = null )
            : base(message, innerException)
        {
        }
    }
}
