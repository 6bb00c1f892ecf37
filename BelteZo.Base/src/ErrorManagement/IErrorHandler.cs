using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Monitoring;

namespace BelteZo.Base.ErrorManagement
{
    /// <summary>
    /// Single place where exceptions and error messages are reported and tracked.
    /// </summary>
    public interface IErrorHandler
    {
        IEventTrackingManager EventTracker { get; }

        /// <summary>
        /// optionalParams may be null; it carries extra context for the report.
        /// </summary>
        Task HandleErrorAsync(Exception exception, CancellationToken cancellationToken, IDictionary<string, string> optionalParams = null);

        /// <summary>
        /// For failures that have only a message and no exception object; showDialog false only
        /// reports it.
        /// </summary>
        Task HandleErrorAsync(string message, CancellationToken cancellationToken, IDictionary<string, string> optionalParams = null, bool showDialog = true);
    }
}
