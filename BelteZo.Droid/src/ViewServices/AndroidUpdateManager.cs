/*
 * Decides whether the app must be updated by reading a force-update flag from remote
 * configuration. When the flag is on and Google Play Services is available, it asks the Play Core
 * update manager for update info. The Play Core result arrives through this class's own success
 * and failure listener callbacks, which complete the task completion source that
 * GetUpdateAvailabilityAsync created and returned. When an immediate update is available, the user
 * sees a dialog and is then sent to a store URL taken from remote configuration. Errors are logged
 * and reported as UpToDate.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Gms.Common;
using Android.Runtime;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.ViewServices;
using BelteZo.Localization;
using Xamarin.Google.Android.Play.Core.AppUpdate;
using Xamarin.Google.Android.Play.Core.Tasks;
using Task = System.Threading.Tasks.Task;

namespace BelteZo.Droid.ViewServices
{
    /// <summary>
    /// Derives from Java.Lang.Object so the instance itself can be registered as a Java success and
    /// failure listener.
    /// </summary>
    public class AndroidUpdateManager : Java.Lang.Object, IUpdateManager, IOnSuccessListener, IOnFailureListener
    {
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly IConnectivityService _connectivityService;
        private readonly IDialogService _dialogService;
        private readonly IPlatformService _platformService;
        private readonly IEventTrackingManager _eventTrackingManager;

        private IAppUpdateManager _appUpdateManager;
        /// <summary>
        /// Holds the pending check. Each new check cancels the previous one and replaces it, and
        /// the listener callbacks complete whichever one is current.
        /// </summary>
        private TaskCompletionSource<AppVersionStatus> _updateTaskCompletionSource;

        public AndroidUpdateManager(IRemoteConfigurationService remoteConfigurationService, IConnectivityService connectivityService, IDialogService dialogService, IPlatformService platformService, IEventTrackingManager eventTrackingManager)
        {
            _remoteConfigurationService = remoteConfigurationService;
            _connectivityService = connectivityService;
            _dialogService = dialogService;
            _platformService = platformService;
            _eventTrackingManager = eventTrackingManager;
        }

        public async Task<AppVersionStatus> IsAppUpdateRequiredAsync(CancellationToken cancellationToken)
        {
            // Offline, the check is skipped and NoInternetConnection is returned rather than UpToDate, so
            // callers can tell "not checked" from "checked".
            if (!await _connectivityService.HasInternetConnectionAsync(cancellationToken))
            {
                return AppVersionStatus.NoInternetConnection;
            }

            try
            {
                // The remote configuration fetch is awaited before the flag is read.
                if (await GetIsForceUpdateEnabledAsync())
                {
                    var isGoogleApiAvailable = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Application.CurrentActivity);
                    // Without Google Play Services the store cannot be queried, so the method
                    // falls through to UpToDate instead of blocking the user.
                    if (isGoogleApiAvailable == ConnectionResult.Success)
                    {
                        var updateAvailability = await GetUpdateAvailabilityAsync(cancellationToken);
                        if (updateAvailability == AppVersionStatus.UpdateAvailable)
                        {
                            // The user is told and sent to the store before the status is
                            // returned, so callers see UpdateAvailable only after the dialog
                            // was dismissed.
                            await NotifyUserAndOpenStoreAsync(cancellationToken);
                            return AppVersionStatus.UpdateAvailable;
                        }
                    }
                }
                else
                {
                    return AppVersionStatus.UpToDate;
                }
            }
            catch (Exception e)
            {
                await _eventTrackingManager.ErrorAsync(e);
            }

            // Reached when the flag is on but Play Services is missing, when no update is
            // available, or after an exception was logged.
            return AppVersionStatus.UpToDate;
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // Only an available update that also allows the Immediate update type counts. Any
            // other update info, or a result that is not AppUpdateInfo, becomes UpToDate.
            if (result is AppUpdateInfo updateInfo
                && updateInfo != null &&
                updateInfo.UpdateAvailability() == UpdateAvailability.UpdateAvailable &&
                updateInfo.IsUpdateTypeAllowed(AppUpdateType.Immediate))
            {
                _updateTaskCompletionSource.TrySetResult(AppVersionStatus.UpdateAvailable);
            }
            else
            {
                _updateTaskCompletionSource.TrySetResult(AppVersionStatus.UpToDate);
            }
        }

        public void OnFailure(Java.Lang.Exception e)
        {
            // A failed store query is treated as no update rather than surfacing the error.
            _updateTaskCompletionSource?.TrySetResult(AppVersionStatus.UpToDate);
        }

        private Task<AppVersionStatus> GetUpdateAvailabilityAsync(CancellationToken cancellationToken)
        {
            // TrySetCanceled ends any earlier caller still awaiting, so that caller sees
            // cancellation instead of waiting forever.
            _updateTaskCompletionSource?.TrySetCanceled();
            _updateTaskCompletionSource = new TaskCompletionSource<AppVersionStatus>();

            // A new Play Core manager is created for the current activity on every check.
            _appUpdateManager = AppUpdateManagerFactory.Create(Application.CurrentActivity);
            _appUpdateManager?.AppUpdateInfo?.AddOnSuccessListener(this);
            _appUpdateManager?.AppUpdateInfo?.AddOnFailureListener(this);

            return _updateTaskCompletionSource.Task;
        }

        private async Task NotifyUserAndOpenStoreAsync(CancellationToken cancellationToken)
        {
            // Falls back to the localized Update_Message when remote configuration gives a blank
            // message.
            var message = await _remoteConfigurationService.GetStringAsync("force_update_message");

            if (string.IsNullOrWhiteSpace(message))
            {
                message = LocalizationHelpers.GetString("Update_Message");
            }

            var okText = LocalizationHelpers.GetString("CTA_OkGotIt");

            // The store URL is read and opened only after the dialog task completes.
            await _dialogService.ShowAsync(message, okText, cancellationToken);

            var playStoreURL = await _remoteConfigurationService.GetStringAsync("force_update_newapp_playstore_url");

            await _platformService.OpenUrlAsync(playStoreURL);
        }

        private async Task<bool> GetIsForceUpdateEnabledAsync()
        {
            await _remoteConfigurationService.FetchAsync();

            var isForceUpdateEnabledKey = FirebaseRemoteConfiguration.GetKey("force_update_newapp_required_android", true);

            return await _remoteConfigurationService.GetBooleanAsync(isForceUpdateEnabledKey);
        }
    }
}
