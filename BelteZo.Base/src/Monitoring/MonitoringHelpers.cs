/*
 * Static entry points to monitoring for code without injected services; each call resolves what it
 * needs from Container.Current at call time. LogError and LogEvent delegate to
 * IEventTrackingManager and swallow any resolution or call failure. LogError starts the error
 * report without awaiting it. ErrorAsync instead repeats the manager's cancellation filtering and
 * PROD check, then reports directly to the App Insights logger and App Center Crashes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;

namespace BelteZo.Base.Monitoring
{
    public static class MonitoringHelpers
    {
        public static void LogError(string message, Dictionary<string, string>? errorData = null)
        {
            try
            {
                var monitoringService = Container.Current.Resolve<IEventTrackingManager>();

                if (monitoringService is not null)
                {
                    // The task goes to FireAndForgetSafeAsync instead of being awaited, so this
                    // method returns without waiting for reporting to finish.
                    monitoringService.ErrorAsync(message, errorData)
                                     .FireAndForgetSafeAsync();
                }
            }
            catch
            {
                // ignored
            }
        }

        public static void LogError(Exception ex, Dictionary<string, string>? errorData = null)
        {
            try
            {
                var monitoringService = Container.Current.Resolve<IEventTrackingManager>();

                if (monitoringService is not null)
                {
                    monitoringService.ErrorAsync(ex, errorData)
                                     .FireAndForgetSafeAsync();
                }
            }
            catch
            {
                // ignored
            }
        }

        public static void LogEvent(string @event, Dictionary<string, string>? optionalParams = null)
        {
            try
            {
                var monitoringService = Container.Current.Resolve<IEventTrackingManager>();
                // Log is synchronous, so a tracker failure here is caught by the block below.
                monitoringService?.Log(@event, optionalParams);
            }
            catch
            {
                // ignored
            }
        }

        public static async Task ErrorAsync(Exception ex, IDictionary<string, string>? errorData = null)
        {
            if (ex == null)
                return;

            var exceptionType = ex.GetType();
            if (exceptionType == typeof(OperationCanceledException)
              || exceptionType == typeof(TaskCanceledException)
              || exceptionType == typeof(TaskCanceledByUserException))
            {
                return; // Ignore exceptions coming by users cancellation
            }

            // As in EventTrackingManager, only the direct inner exception is inspected.
            var innerExceptionType = ex.InnerException?.GetType();
            if (innerExceptionType == typeof(OperationCanceledException)
              || innerExceptionType == typeof(TaskCanceledException)
              || innerExceptionType == typeof(TaskCanceledByUserException))
            {
                return; // Ignore exceptions coming by users cancellation
            }

            if (Environments.Current == "PROD")
            {
                // The logger is resolved on every PROD error, outside any try block. A resolution
                // or logging failure therefore reaches the caller, and Crashes is never called.
                Container.Current.Resolve<IAppInsightsLogger>()?.Error(ex, errorData);

                try
                {
                    Crashes.TrackError(ex, errorData.ToAppCenterFormat());
                }
                catch { } // Catch all exception - no need to handle more
            }
        }
    }
}
