/*
 * Logs errors to Application Insights through Serilog. The constructor replaces the process-wide
 * static Log.Logger, and both Error overloads write through it, so every instance shares one
 * logger and the last one built wins.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.ApplicationInsights.Extensibility;
using BelteZo.Base.ErrorManagement.Exceptions;
using BelteZo.Base.Monitoring;
using Serilog;
using Serilog.Events;

namespace BelteZo.Core.ErrorManagement
{
    public class AppInsightsLogger : IAppInsightsLogger
    {
        public AppInsightsLogger()
        {
            try
            {
                // If reading the key or building the logger throws, the catch leaves Log.Logger as
                // it was.
                var instrumentationKey = DraraRixConfigurationManager.Environment["Logs:AppInsightsInstrumentationKey"];

                Log.Logger = new LoggerConfiguration()
                   .MinimumLevel.Information()
                   .WriteTo.ApplicationInsights(new TelemetryConfiguration { InstrumentationKey = instrumentationKey }, TelemetryConverter.Traces, LogEventLevel.Information)
                   .CreateLogger();
            }
            catch { } // to prevent not ability to initialize after multiple failures
        }

        public void Error(Exception ex, IDictionary<string, string> errorData = null)
        {
            try
            {
                if (ex == null)
                    return;

                var exceptionType = ex.GetType();
                // This uses exact type equality, so subclasses of these exceptions are still
                // logged; that is why TaskCanceledException needs its own check.
                if (exceptionType == typeof(OperationCanceledException)
                    || exceptionType == typeof(TaskCanceledException)
                    || exceptionType == typeof(TaskCanceledByUserException))
                    return;

                // Only one inner level is checked; with no inner exception this is null and
                // matches none of the types.
                var innerExceptionType = ex.InnerException?.GetType();
                if (innerExceptionType == typeof(OperationCanceledException)
                    || innerExceptionType == typeof(TaskCanceledException)
                    || innerExceptionType == typeof(TaskCanceledByUserException))
                    return;

                Log.Error(ex, $"[FE] {ex.Message}", errorData);
            }
            catch { }
        }

        public void Error(string message, IDictionary<string, string> optionalParams = null)
        {
            try
            {
                // Blank or whitespace messages are replaced, so an entry is still written.
                if (string.IsNullOrWhiteSpace(message))
                    message = "Unknown error??";

                Log.Error($"[FE] {message}", optionalParams);
            }
            catch { }
        }
    }
}
