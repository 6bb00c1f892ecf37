/*
 * A serializable exception type with no members of its own; its three constructors pass an
 * optional message and inner exception straight to Exception.
 */
using System;

namespace BelteZo.Base.ErrorManagement.Exceptions
{
    [Serializable]
    public class TaskCanceledByUserException : Exception
    {
        public TaskCanceledByUserException()
        {
        }

        public TaskCanceledByUserException( string message )
            : base(message)
        {
        }

        public TaskCanceledByUserException( string message, Exception innerException )
            : base(message, innerException)
        {
        }
    }
}
