/*
 * Backs the referral invite screen, which shows the user's referral program and an invite video.
 * On start it reads the user profile from cache and publishes its referral program. The invite
 * command uses the profile's referral code, or asks the service to generate one, then opens the
 * system share sheet with a localized message holding that code and the app store link. The video
 * callbacks log analytics events tagged with the user's nationality. Progress milestones are
 * logged at most once per view model instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Localization;
using BelteZo.Base.Services.Essentials;
using Xamarin.Essentials;
namespace BelteZo.Core.Modules.ReferralProgram
{
	public class ReferralProgramInviteViewModel : ViewModelBase, IVideoEventTrackingManager
    {
		private readonly IUsersService _usersService;
		private readonly IPlatformService _platformService;
		private readonly IRemoteConfigurationService _remoteConfigurationService;

		/// <summary>
		/// Created lazily on the first milestone. It records milestone events already logged.
		/// Cleanup does not reset it, so each milestone is logged at most once per instance.
		/// </summary>
		private Dictionary<string, bool> _eventsDictionary;

		private UserProfile _userProfile;
		private BelteZo.Models.Api.ReferralProgram _referralProgram;

		public override string NavigationKey => "ReferralProgramInvite";

		public IAsyncCommand InviteAsyncCommand { get; }

        public BelteZo.Models.Api.ReferralProgram ReferralProgram 
		{ 
			get => _referralProgram;
			private set => Set(ref _referralProgram, value);
		}

		public ReferralProgramInviteViewModel(IUsersService usersService,
										ITaskManagerFactory taskManagerFactory,
										INavigationService navigationService,
										IPlatformService platformService,
										IRemoteConfigurationService remoteConfigurationService)
		: base(taskManagerFactory, navigationService)
        {
			_usersService = usersService;
			_platformService = platformService;
			_remoteConfigurationService = remoteConfigurationService;

			InviteAsyncCommand = Command.Async(ExecuteInviteCommandAsync);
        }

		public override void Cleanup()
        {
			// Clearing the profile makes the next StartAsync read it from cache again instead of
			// reusing it.
			_userProfile = null;

			base.Cleanup();
        }

		public void OnPlayVideo(int length = 0)
        {
			var attributes = new Dictionary<string, string>()
			{
				["Country"] = _userProfile?.Nationality
			};

			EventTracker?.Log("referral_video_play", attributes);
		}

		public void OnPauseVideo(int currentVideoPosition, int totalVideoDuration) 
		{
			// Returning early skips building the attribute dictionary when there is no tracker.
			if (EventTracker == null)
			{
				return;
			}

			var attributes = new Dictionary<string, string>()
			{
				["Country"] = _userProfile?.Nationality,
				["Duration (sec)"] = currentVideoPosition.ToString(),
				["Total Duration (sec)"] = totalVideoDuration.ToString()
			};

			EventTracker.Log("referral_video_pause", attributes);
		}

		public void OnVideoFinished()
        {
			var attributes = new Dictionary<string, string>()
			{
				["Country"] = _userProfile?.Nationality
			};

			EventTracker?.Log("referral_video_completed", attributes);
        }

		public void OnVideoProgress(int duration)
        {
			// Buckets the position in seconds, so a call with 7 logs referral_video_5s. Values
			// below 1 log nothing. A jump from 3 to 40 logs referral_video_30s but never logs the
			// 5s or 10s milestones.
			if (duration >= 1  && duration < 5)
            {
				TrackVideoPlayerEventIfNotTracked("referral_video_1s");
            }
			else if (duration >= 5  && duration < 10)
            {
				TrackVideoPlayerEventIfNotTracked("referral_video_5s");
            }
			else if (duration >= 10  && duration < 30)
            {
				TrackVideoPlayerEventIfNotTracked("referral_video_10s");
            }
			else if (duration >= 30  && duration < 45)
            {
				TrackVideoPlayerEventIfNotTracked("referral_video_30s");
            }
			else if (duration >= 45  && duration < 60)
            {
				TrackVideoPlayerEventIfNotTracked("referral_video_45s");
            }
			else if (duration >= 60)
            {
				TrackVideoPlayerEventIfNotTracked("referral_video_1min");
            }
        }

		protected override async Task ExecuteGoBackCommandAsync()
        {
			// When the screen was reached from the money transfer referral entry, back goes to the
			// money transfer root instead of the previous page. The History tab is chosen before
			// navigating so the target can read it, and the transfer parameters are cleared only
			// afterwards.
			if (NavigationServiceParameters.NavigatedFrom == "MoneyTransferReferralProgram")
            {
				// Returning to International transfer 
				NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
				await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
				NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.None;
				NavigationHelpersCore.ClearMoneyTransferNavigationParameters(NavigationService);
				return;
            }
			await base.ExecuteGoBackCommandAsync();
        }

		protected override async Task StartAsync(CancellationToken cancellationToken)
		{
			await base.StartAsync(cancellationToken);

			try
			{
				IncrementBusyCounter();

				// The profile is fetched only when missing, so repeated starts reuse it until
				// Cleanup runs.
				if (_userProfile == null)
				{
					_userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
				}
				ReferralProgram = _userProfile?.ReferralProgram;
				// Set only after the profile read succeeds. If it throws, CanContinue keeps its
				// previous value.
				CanContinue = true;
			}
			finally
			{
				DecrementBusyCounter();
				// Raised in finally so bindings refresh even when the cache read fails.
				RaisePropertyChanged(nameof(ReferralProgram));
				RaisePropertyChanged(nameof(CanContinue));
			}
		}

		protected override string GetTitle()
			=> Strings.ReferralProgram_Title;

		private Task ExecuteInviteCommandAsync()
			=> TaskManager.ExecuteWithCancellationToken(ExecuteInviteCommandAsync);

		private async Task ExecuteInviteCommandAsync(CancellationToken cancellationToken)
        {
			try
			{
				EventTracker?.Log("referral_invite_friends");

				var referralCode = _userProfile?.ReferralProgram?.ReferralCode;
				if (string.IsNullOrWhiteSpace(referralCode)) 
				{
					// Generation is only a fallback when the profile holds no usable code.
					referralCode = await _usersService.GenerateReferralCodeAsync(cancellationToken);
                }

				// If generation also yields a blank code, a generic error is shown and nothing is
				// shared.
				if (string.IsNullOrWhiteSpace(referralCode))
                {
					await ErrorHandler.HandleErrorAsync("Generic", cancellationToken);
                    return;
                }

				// Any platform other than Android uses the App Store key.
				var appStoreUrlKey = Globals.DevicePlatform == DevicePlatform.Android
					? "force_update_newapp_playstore_url"
					: "force_update_newapp_appstore_url";

				var appStoreUrl = await _remoteConfigurationService.GetStringAsync(appStoreUrlKey);

				// The format receives the upper-cased code as argument 0 and the store URL as
				// argument 1.
				await Share.RequestAsync(string.Format(LocalizationHelpers.GetString("ReferralProgram_ShareMessage_Format"), referralCode.ToUpperInvariant(), appStoreUrl));
            }
			catch (Exception ex)
			{
				// Failures from generation, remote config or sharing go to the error handler
				// instead of escaping the command.
				await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }

		private void TrackVideoPlayerEventIfNotTracked(string eventName)
        {
			// Logs when the event is absent or not yet marked true, then marks it so later calls
			// skip it.
			if (_eventsDictionary == null || !_eventsDictionary.TryGetValue(eventName, out bool wasTracked) || !wasTracked)
            {
				EventTracker?.Log(eventName);

				if (_eventsDictionary == null)
                {
					_eventsDictionary = new Dictionary<string, bool>();
                }

				_eventsDictionary[eventName] = true;
            }
        }
	}
}
