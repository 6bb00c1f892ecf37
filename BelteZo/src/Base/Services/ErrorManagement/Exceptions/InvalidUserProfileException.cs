using System;

namespace BelteZo.Base.Services.ErrorManagement.Exceptions
{
    /// <summary>
    /// The server gave no usable profile for the signed-in user.
    /// </summary>
    [Serializable]
    public class InvalidUserProfileException : Exception
    {
        public InvalidUserProfileException( string message )
            : base(message)
        {
        }
    }
}
