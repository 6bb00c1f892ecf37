/*
 * Fans monitoring out to several sinks. Events and user-profile data go to two event trackers,
 * while errors go to an App Insights logger and App Center Crashes. Errors are reported only when
 * Environments.Current is "PROD", and cancellation exceptions are skipped. Event logging runs in
 * every environment and adds navigation context read from NavigationServiceParameters. If a
 * tracker fails during a profile update, the failure is reported back through ErrorAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using BelteZo.Base.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Models;
using BelteZo.Models.Api;
using Exception = System.Exception;

namespace BelteZo.Base.Monitoring
{
    public class EventTrackingManager : IEventTrackingManager
    {
        private readonly IEvvaDorEventTracker _evvaDorEventTracker;
        private readonly IFirebaseEventTracker _firebaseEventTracker;
        private readonly IAppInsightsLogger _appInsightsLogger;

        public EventTrackingManager(IEvvaDorEventTracker evvaDorEventTracker,
                                    IFirebaseEventTracker firebaseEventTracker, IAppInsightsLogger appInsightsLogger)
        {
            _evvaDorEventTracker = evvaDorEventTracker;
            _firebaseEventTracker = firebaseEventTracker;
            _appInsightsLogger = appInsightsLogger;
        }

        public async Task ErrorAsync(Exception ex, IDictionary<string, string>? errorData = null)
        {
            if (ex == null)
                return;

            // Types are compared exactly, so a class derived from one of these three is still
            // reported.
            var exceptionType = ex.GetType();
            if (exceptionType == typeof(OperationCanceledException)
              || exceptionType == typeof(TaskCanceledException)
              || exceptionType == typeof(TaskCanceledByUserException))
            {
                return; // Ignore exceptions coming by users cancellation
            }

            // Only the direct inner exception is checked. For example, an AggregateException
            // wrapping a TaskCanceledException is dropped, but one wrapped two levels deep is
            // reported.
            var innerExceptionType = ex.InnerException?.GetType();
            if (innerExceptionType == typeof(OperationCanceledException)
              || innerExceptionType == typeof(TaskCanceledException)
              || innerExceptionType == typeof(TaskCanceledByUserException))
            {
                return; // Ignore exceptions coming by users cancellation
            }

            if (Environments.Current == "PROD")
            {
                // This call sits outside the try block, so an exception from the logger reaches
                // the caller and Crashes is never called.
                _appInsightsLogger?.Error(ex, errorData);

                try
                {
                    // A failure inside App Center reporting does not escape from here.
                    Crashes.TrackError(ex, errorData.ToAppCenterFormat());
                }
                catch { } // Catch all exception - no need to handle more
            }
        }

        public async Task ErrorAsync(string message, IDictionary<string, string>? errorData = null)
        {
            // Outside PROD the message is discarded.
            if (Environments.Current == "PROD")
            {
                if (string.IsNullOrWhiteSpace(message))
                    message = "Unknown error";

                _appInsightsLogger?.Error(message, errorData);

                try
                {
                    // The new Exception is never thrown, so App Center receives it without a stack
                    // trace.
                    Crashes.TrackError(new Exception(message), errorData.ToAppCenterFormat());
                }
                catch { } // Catch all exception - no need to handle more
            }
        }

        public void Log(string @event, IDictionary<string, string>? optionalParams = null)
        {
            if (string.IsNullOrWhiteSpace(@event))
                return;

            // If the caller passes a dictionary, that same instance receives the keys added below.
            optionalParams ??= new Dictionary<string, string>();

            if (!string.IsNullOrWhiteSpace(NavigationServiceParameters.WizardFlow))
                optionalParams["Flow from"] = NavigationServiceParameters.WizardFlow;

            // Keys are overwritten, so a caller-supplied "environment" entry is replaced by the
            // current environment.
            optionalParams["environment"] = Environments.Current;

            // KYC document type
            if (@event.Contains("kyc_", StringComparison.OrdinalIgnoreCase))
                optionalParams["Document Type"] =
                    NavigationServiceParameters.KYC.IdentificationDocumentType.ToString();
            // Like the kyc_ check above, this is a case-insensitive substring match; for example,
            // "settings_ATMPIN_view" gets an "origin" entry.
            if (@event.Contains("atmpin_", StringComparison.OrdinalIgnoreCase))
                optionalParams["origin"] = NavigationServiceParameters.PinReveal.Origin;

            // Both trackers receive the same dictionary; a null tracker is skipped.
            _evvaDorEventTracker?.Log(@event, optionalParams);
            _firebaseEventTracker?.Log(@event, optionalParams);
        }

        public void OnUserLogin(UserProfile? userProfile)
        {
            // A null profile is ignored, so neither tracker is told of a login.
            if (userProfile == null)
                return;

            _evvaDorEventTracker?.OnUserLogin(userProfile);
            _firebaseEventTracker?.OnUserLogin(userProfile);
        }

        public async Task UpdateUserProfileAsync(IDictionary<string, string> profileData)
        {
            // An empty dictionary sends nothing.
            if (profileData.Any())
            {
                try
                {
                    // If the first tracker throws, the second is not updated. The failure is
                    // reported with the profile data as error data, and it is sent only in PROD.
                    _evvaDorEventTracker?.UpdateUserProfile(profileData);
                    _firebaseEventTracker?.UpdateUserProfile(profileData);
                }
                catch (Exception ex)
                {
                    await ErrorAsync(ex, profileData);
                }
            }
        }

        public async Task UpdateUserProfileAsync(string key, string value)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                try
                {
                    _evvaDorEventTracker?.UpdateUserProfile(key, value);
                    _firebaseEventTracker?.UpdateUserProfile(key, value);
                }
                catch (Exception ex)
                {
                    // The failing key and value become the error data.
                    await ErrorAsync(ex, new Dictionary<string, string>
                    {
                        [key] = value,
                    });
                }
            }
        }
    }
}
