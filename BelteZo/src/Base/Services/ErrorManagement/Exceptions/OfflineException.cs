using System;

namespace BelteZo.Base.Services.ErrorManagement.Exceptions
{
    /// <summary>
    /// A request was not sent because the device has no internet connection.
    /// </summary>
    [Serializable]
    public class OfflineException : Exception
    {
        public OfflineException()
        {
        }
    }
}
