/*
 * Bridges the app's platform-service calls to Android: most methods build intents and start them
 * from the current activity (WhatsApp, dialer, browser, VideoActivity), while others read system
 * services (clipboard, connectivity, Wi-Fi, secure settings) or run RootBeer root checks. Failures
 * are mostly caught and sent to the event tracker rather than thrown. The in-app review is the one
 * stateful path: PresentAppStoreReviewPopup creates the manager and a completion source, then
 * OnComplete on this same object is called first for the review request and again for the launch.
 * The _forceReturn flag tells those two callbacks apart, and the awaited completion source is
 * resolved only by OnComplete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Webkit;
using AndroidX.Fragment.App;
using Com.Scottyab.Rootbeer;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Core;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using BelteZo.Models.DeviceSecurityCheck;
using Xamarin.Google.Android.Play.Core.Review;
using AppUri = Android.Net.Uri;
using Globals = BelteZo.Base.Services.Helpers.Globals;

namespace BelteZo.Droid.ViewServices
{
	public class AndroidPlatformService : Java.Lang.Object, IPlatformService,
		Xamarin.Google.Android.Play.Core.Tasks.IOnCompleteListener
	{
		/// <summary>
		/// Receives caught exceptions and the device security check log.
		/// </summary>
		private readonly BelteZo.Base.Services.Monitoring.IEventTrackingManager _eventTrackingManager;

		/// <summary>
		/// Fixed label attached to every clip CopyString places on the clipboard.
		/// </summary>
		const string _copyLabel = "Label";

		/// <summary>
		/// Review Manager
		/// </summary>
		IReviewManager _manager;
		/// <summary>
		/// Awaited by PresentAppStoreReviewPopup and resolved only in OnComplete; replaced on each
		/// new review request.
		/// </summary>
		TaskCompletionSource<bool> _reviewTaskCompletionSource;

		//helps the review pass through completion listeners twice
		bool _forceReturn;
		/// <summary>
		/// Task of the second (launch) stage, kept so OnComplete can dispose it when that stage
		/// reports back.
		/// </summary>
		Xamarin.Google.Android.Play.Core.Tasks.Task _launchTask;

		public AndroidPlatformService(BelteZo.Base.Services.Monitoring.IEventTrackingManager eventTrackingManager)
		{
			_eventTrackingManager = eventTrackingManager;
		}

        /// <summary>
        /// Blank numbers do nothing; without WhatsApp installed the user is sent to its Play Store
        /// page via OpenUrlAsync instead.
        /// </summary>
        public async Task StartWhatsAppChatAsync(string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                return;
            }

            var context = Application.CurrentActivity;

            const string WhatsAppPackageName = "com.whatsapp";
            var whatsAppInstalled = IsPackageInstalled(WhatsAppPackageName);

            if (whatsAppInstalled)
            {
                var url = $"whatsapp://send?phone={phoneNumber}";

                // SetPackage restricts the intent to WhatsApp so no other handler of the URL is
                // offered.
                var whatsAppIntent = new Intent(Intent.ActionView)
                    .SetData(AppUri.Parse(url))
                    .SetPackage(WhatsAppPackageName);

                context.StartActivity(whatsAppIntent);
            }
            else
            {
                await OpenUrlAsync("https://play.google.com/store/apps/details?id=" + WhatsAppPackageName);
            }
        }

        /// <summary>
        /// Shares sharePin as plain text through ACTION_SEND aimed at WhatsApp, with the same
        /// install check and Play Store fallback as StartWhatsAppChatAsync.
        /// </summary>
        public async Task StartWhatsAppSendList(string sharePin)
        {
            if (string.IsNullOrWhiteSpace(sharePin))
            {
                return;
            }

            var isWhatsAppInstalled = IsPackageInstalled("com.whatsapp");

            if (isWhatsAppInstalled)
            {
                Intent whatsAppIntent = new Intent();
                whatsAppIntent.SetAction(Intent.ActionSend);
                whatsAppIntent.PutExtra(Intent.ExtraText, sharePin);
                whatsAppIntent.SetType("text/plain");

                whatsAppIntent.SetPackage("com.whatsapp");

                Application.CurrentActivity.StartActivity(whatsAppIntent);
            }
            else
            {
                await OpenUrlAsync("https://play.google.com/store/apps/details?id=com.whatsapp");
            }
        }

        /// <summary>
        /// Puts value on the clipboard as plain text and returns quietly if the clipboard service
        /// is unavailable; the work completes synchronously.
        /// </summary>
        public async Task CopyString(string value)
        {
            var context = Application.CurrentActivity;
            var clipboardManager = (ClipboardManager)context.GetSystemService(Android.Content.Context.ClipboardService);

            if (clipboardManager == null)
            {
                return;
            }

            var clip = ClipData.NewPlainText(_copyLabel, value);
            clipboardManager.PrimaryClip = clip;
        }

        /// <summary>
        /// The returned task completes with the picked date, or with initialDate when Cancel is
        /// pressed.
        /// </summary>
        public Task<DateTime> ShowCalendarDialogAsync(DateTime initialDate, CalendarConfiguration calendarConfiguration)
        {
            var tcs = new TaskCompletionSource<DateTime>();

            // Android months are zero-based, hence Month - 1: March (3) is passed as 2.
            var datePickerDialog = new DatePickerDialog(Application.CurrentActivity, Resource.Style.Widget_BelteZo_DatePicker, (o, e) =>
            {
                // TrySetResult ignores any later completion instead of throwing.
                tcs.TrySetResult(e.Date);
            }, initialDate.Year, initialDate.Month - 1, initialDate.Day);

            var cancelText = Localization.LocalizationHelpers.GetString("CTA_Cancel");

            // The Cancel button resolves with initialDate so callers always receive a date.
            datePickerDialog.SetButton((int)DialogButtonType.Negative, cancelText, (o, e) =>
            {
                tcs.TrySetResult(initialDate);
            });

            if (calendarConfiguration != null)
            {
                if (calendarConfiguration.NoOfMonthsToGoBack != null)
                {
                    var minDate = Java.Util.Calendar.Instance;
                    // Negative month counts are clamped to 0, so the lower bound is never after
                    // today.
                    var validMonthsToGoBack = Math.Max(calendarConfiguration.NoOfMonthsToGoBack.Value, 0);
                    minDate.Add(Java.Util.CalendarField.Month, -validMonthsToGoBack);

                    datePickerDialog.DatePicker.MinDate = minDate.TimeInMillis;

                    if (calendarConfiguration != null && calendarConfiguration.NoOfMonthsToGoForward != null)
                    {
                        var validMonthsToGoForward = Math.Max(calendarConfiguration.NoOfMonthsToGoForward.Value, 0);
                        // minDate already sits at now minus back months, so adding back + forward
                        // lands at now plus forward; e.g. back 3, forward 2: now-3 then +5 gives
                        // now+2.
                        minDate.Add(Java.Util.CalendarField.Month, validMonthsToGoBack + validMonthsToGoForward);

                        datePickerDialog.DatePicker.MaxDate = minDate.TimeInMillis;
                    }
                }
                else if (calendarConfiguration != null && calendarConfiguration.NoOfMonthsToGoForward != null)
                {
                    // Only a forward limit is set here, leaving no lower bound.
                    var maxDate = Java.Util.Calendar.Instance;
                    var validMonthsToGoForward = Math.Max(calendarConfiguration.NoOfMonthsToGoForward.Value, 0);

                    maxDate.Add(Java.Util.CalendarField.Month, validMonthsToGoForward);
                    datePickerDialog.DatePicker.MaxDate = maxDate.TimeInMillis;
                }
            }

            // Back presses and outside taps are blocked, so the only exits are picking a date or
            // Cancel, both of which complete the task.
            datePickerDialog.SetCancelable(false);
            datePickerDialog.SetCanceledOnTouchOutside(false);

            datePickerDialog.Show();

            return tcs.Task;
        }

        /// <summary>
        /// Open the URI if is a valid one
        /// </summary>
        /// <param name="url"></param>
        public Task<bool> OpenUrlAsync(string url)
        {
            // Returns true once an ACTION_VIEW intent is started and false for blank input; a URL
            // no app can handle makes StartActivity throw rather than return false.
            if (!string.IsNullOrWhiteSpace(url))
            {
                var context = Application.CurrentActivity;
                var uri = AppUri.Parse(url);

                var intent = new Intent(Intent.ActionView, uri);
                context.StartActivity(intent);

                return Task.FromResult(true);
            }

            return Task.FromResult(false);
        }
        /// <summary>
        ///  Starts a phone call for the specified phone number.
        /// </summary>
        /// <param name="phoneNumber">Number to call.</param>
        public async Task DialPhoneNumberAsync(string phoneNumber)
        {
            // Any failure, from the cleaning helper or from StartActivity, is sent to the tracker
            // instead of propagating.
            try
            {
                //Clear certain characters from the phone number.
                phoneNumber = PhoneNumberHelpers.CleanPhoneNumber(phoneNumber);

                if (Application.CurrentActivity != null
                    && !string.IsNullOrWhiteSpace(phoneNumber))
                {
                    // ACTION_DIAL only opens the dialer with the number filled in; the user places
                    // the call.
                    var callIntent = new Intent(Intent.ActionDial)
                        .SetData(AppUri.Parse($"tel:{phoneNumber}"));

                    Application.CurrentActivity.StartActivity(callIntent);
                }
            }
            catch (Exception ex)
            {
                await _eventTrackingManager?.ErrorAsync(ex);
            }
        }

        [Obsolete]
        public DeviceNetworkStatus GetNetworkStrength()
        {
            var context = Application.CurrentActivity;
            var connectivityManager = (ConnectivityManager)(context?.GetSystemService(Android.Content.Context.ConnectivityService));

            if (connectivityManager == null)
            {
                return null;
            }

            //works only from >= API 21
            var activeNetwork = connectivityManager.ActiveNetwork;

            if (activeNetwork == null)
            {
                return null;
            }

            var networkCapabilities = connectivityManager.GetNetworkCapabilities(activeNetwork);

            if (networkCapabilities == null)
            {
                return null;
            }

            var result = new DeviceNetworkStatus();

            //is Wifi
            if (networkCapabilities.HasTransport(TransportType.Wifi))
            {
                var wifiManager = (Android.Net.Wifi.WifiManager)(context?.GetSystemService(Android.Content.Context.WifiService));
                // RSSI in dBm, or 0 when the Wi-Fi manager or its connection info is missing.
                var rssi = wifiManager?.ConnectionInfo?.Rssi ?? 0;

                // WifiSpeed holds the RSSI value, not a rate.
                result.WifiSpeed = rssi;
                result.LinkLevel = Android.Net.Wifi.WifiManager.CalculateSignalLevel(rssi, 5); //int 0-4
                result.NetworkType = TransportType.Wifi.ToString();
                // Both bandwidth figures are the system's estimates in Kbps.
                result.DownloadSpeed = networkCapabilities.LinkDownstreamBandwidthKbps;
                result.UploadSpeed = networkCapabilities.LinkUpstreamBandwidthKbps;

                return result;
            }

            //is data mobile
            if (networkCapabilities.HasTransport(TransportType.Cellular))
            {
                // Cellular results leave WifiSpeed and LinkLevel at their defaults.
                result.NetworkType = TransportType.Cellular.ToString();
                result.DownloadSpeed = networkCapabilities.LinkDownstreamBandwidthKbps;
                result.UploadSpeed = networkCapabilities.LinkUpstreamBandwidthKbps;

                return result;
            }

            return null;
        }

        /// <summary>
        /// Blank URLs are ignored; a failure to start the video activity is logged together with
        /// the URL.
        /// </summary>
        public async Task PlayVideoFullScreenAsync(string videoUrl)
        {
            if (string.IsNullOrWhiteSpace(videoUrl))
            {
                return;
            }

            try
            {
                PlayVideoInWebView(videoUrl);
            }
            catch (Exception ex)
            {
                var errorProperties = new Dictionary<string, string>
                {
                    {"VideoUrl", videoUrl}
                };

                await _eventTrackingManager?.ErrorAsync(ex, errorProperties);
            }
        }

        public string GetFilePathIfExists(string filename)
        {
            // Combines the device's Downloads folder with the file name and returns the path only
            // when a file exists there, otherwise null.
            var path = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, Android.OS.Environment.DirectoryDownloads, filename);

            return File.Exists(path) ? path : null;
        }
        /// <summary>
        /// Runs eleven RootBeer checks and adds each positive one's code to Vulnerabilities in
        /// check order. The status becomes Fail if any were found and Success if none; if a check
        /// throws, the status becomes CheckFailed with the exception message, and codes found
        /// before the throw stay in the list.
        /// </summary>
        public DeviceSecurityStatus GetDeviceSecurityStatus()
        {
            var result = new DeviceSecurityStatus
            {
                Vulnerabilities = new List<DeviceVulnerabilityErrorCode>(),
                VulnerabilityStatus = new DeviceVulnerability
                {
                    Status = DeviceVulnerabilityStatus.NotChecked
                }
            };

            try
            {
                // The using block releases the RootBeer wrapper once the checks finish.
                using (var rootBeer = new RootBeer(Android.App.Application.Context))
                {
                    if (rootBeer.DetectRootManagementApps())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.DetectRootManagementApps);
                    }

                    if (rootBeer.DetectPotentiallyDangerousApps())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.DetectPotentiallyDangerousApps);
                    }

                    if (rootBeer.DetectRootCloakingApps())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.DetectRootCloakingApps);
                    }

                    if (rootBeer.DetectTestKeys())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.DetectTestKeys);
                    }

                    if (rootBeer.CheckForBusyBoxBinary())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.CheckForBusyBoxBinary);
                    }

                    if (rootBeer.CheckForSuBinary())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.CheckForSuBinary);
                    }

                    if (rootBeer.CheckSuExists())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.CheckSuExists);
                    }

                    if (rootBeer.CheckForRWPaths())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.CheckForRWPaths);
                    }

                    if (rootBeer.CheckForDangerousProps())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.CheckForDangerousProps);
                    }

                    if (rootBeer.CheckForRootNative())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.CheckForRootNative);
                    }

                    if (rootBeer.CheckForMagiskBinary())
                    {
                        result.Vulnerabilities.Add(DeviceVulnerabilityErrorCode.CheckForMagiskBinary);
                    }
                }

                result.VulnerabilityStatus.Status = result.Vulnerabilities.Any() ?
                    DeviceVulnerabilityStatus.Fail :
                    DeviceVulnerabilityStatus.Success;
            }
            catch (Exception ex)
            {
                result.VulnerabilityStatus.Status = DeviceVulnerabilityStatus.CheckFailed;
                result.VulnerabilityStatus.FailCheckReason = ex.Message;
            }
            finally
            {
                // Runs on both the success and failure paths, before the result is returned.
                LogDeviceSecurityStatus(result);
            }

            return result;
        }

        /// <summary>
        /// Returns the value from SdkVersionHelpers.GetBuildVersion as a string.
        /// </summary>
        public string GetDeviceOsVersion()
        {
            var osApiVersion = SdkVersionHelpers.GetBuildVersion();
            return osApiVersion.ToString();
        }

        /// <summary>
        /// Runs the review in two stages: requesting the review info, then launching the flow. Both
        /// stages report to OnComplete, and this method waits until OnComplete resolves the
        /// completion source.
        /// </summary>
        public async Task PresentAppStoreReviewPopup()
        {
            Xamarin.Google.Android.Play.Core.Tasks.Task flow = null;

            try
            {
                // A still-pending earlier request is canceled so its await ends before the field
                // is replaced.
                _reviewTaskCompletionSource?.TrySetCanceled();
                _reviewTaskCompletionSource = new TaskCompletionSource<bool>();
                _manager = ReviewManagerFactory.Create(Android.App.Application.Context);

                //helps the double call on the listener work
                _forceReturn = false;

                flow = _manager.RequestReviewFlow();
                flow.AddOnCompleteListener(this);

                await _reviewTaskCompletionSource.Task;
            }
            catch (Exception ex)
            {
                await _eventTrackingManager.ErrorAsync(ex);
            }
            finally
            {
                // Disposes the manager and the request task; the launch task is disposed in
                // OnComplete.
                _manager.Dispose();
                flow?.Dispose();
            }
        }

        /// <summary>
        /// On the request callback (_forceReturn false), it sets the flag and launches the flow
        /// with this object as its listener. On the launch callback (flag true), it resolves with
        /// true; a failed request resolves with false.
        /// </summary>
        public void OnComplete(Xamarin.Google.Android.Play.Core.Tasks.Task task)
        {
            if (!task.IsSuccessful || _forceReturn)
            {
                _reviewTaskCompletionSource.TrySetResult(_forceReturn);
                _launchTask?.Dispose();
                return;
            }

            try
            {
                // Set before launching so the launch task's callback takes the early-return
                // branch.
                _forceReturn = true;
                // The Java class argument tells GetResult which result type to return.
                var reviewInfo = (ReviewInfo)task.GetResult(Java.Lang.Class.FromType(typeof(ReviewInfo)));

                _launchTask = _manager.LaunchReviewFlow(Application.CurrentActivity, reviewInfo);
                _launchTask.AddOnCompleteListener(this);
            }
            catch
            {
                // Any failure while reading the result or launching resolves with false so the
                // awaiting call does not hang.
                _reviewTaskCompletionSource.TrySetResult(false);
            }
        }

        /// <summary>
        /// Hands the URL to any app registered for MP4 video.
        /// </summary>
        private void PlayVideoInNativePlayer(string videoUrl)
        {
            var intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(AppUri.Parse(videoUrl), "video/mp4");

            Application.CurrentActivity.StartActivity(intent);
        }

        private void PlayVideoInWebView(string videoUrl)
        {
            // Passes the URL to VideoActivity under the extra key "VideoUrl".
            var intent = new Intent(Application.CurrentActivity, typeof(VideoActivity));
            intent.PutExtra("VideoUrl", videoUrl);

            Application.CurrentActivity.StartActivity(intent);
        }

        /// <summary>
        /// GetApplicationInfo throws NameNotFoundException for unknown packages, which maps to
        /// false; blank names return false without a lookup.
        /// </summary>
        private bool IsPackageInstalled(string packageName)
        {
            if (!string.IsNullOrWhiteSpace(packageName))
            {
                try
                {
                    Application.CurrentActivity.PackageManager.GetApplicationInfo(packageName, 0);
                    return true;
                }
                catch (PackageManager.NameNotFoundException) { }
            }
            return false;
        }

        /// <summary>
        /// Does nothing without a tracker. Defaults are status NotChecked and an empty
        /// vulnerability list, and found codes are joined with pipes, e.g.
        /// "CheckForSuBinary|CheckSuExists".
        /// </summary>
        private void LogDeviceSecurityStatus(DeviceSecurityStatus deviceSecurityStatus)
        {
            if (_eventTrackingManager == null)
            {
                return;
            }

            var properties = new Dictionary<string, string>
            {
                {"Device OS", Globals.DevicePlatform.ToString() },

                { "vulnerabilities", string.Empty },
                { "status", DeviceVulnerabilityStatus.NotChecked.ToString() }
            };

            if (deviceSecurityStatus != null)
            {
                var vulnerabilityStatus = deviceSecurityStatus.VulnerabilityStatus;
                // An enum's string is never blank, so this effectively only checks that
                // VulnerabilityStatus is non-null.
                if (!string.IsNullOrWhiteSpace(vulnerabilityStatus?.Status.ToString()))
                {
                    properties["status"] = vulnerabilityStatus.Status.ToString();
                }

                if (deviceSecurityStatus.Vulnerabilities.Any())
                {
                    var vulnerabilitiesAsString = deviceSecurityStatus.Vulnerabilities.Convert(v => v.ToString()).ToArray();
                    properties["vulnerabilities"] = string.Join("|", vulnerabilitiesAsString);
                }

                // FailCheckReason is set only in the catch of GetDeviceSecurityStatus, so this
                // value is null except after CheckFailed.
                properties["check_fail_reason"] = vulnerabilityStatus.FailCheckReason;
            }

            _eventTrackingManager.Log("device_security_check", properties);
        }

        public Task<string> GetDeviceUniqueIdAsync()
        {
            // Reads ANDROID_ID from secure settings and wraps it in a completed task.
            var androidId = Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Settings.Secure.AndroidId);
            return Task.FromResult(androidId);
        }
    }
}
