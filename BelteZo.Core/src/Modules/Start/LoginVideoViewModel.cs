/*
 * Turns playback events from the login video into analytics logs, a stored list of watched video
 * URLs and navigation. VideoEventAsyncCommand receives each VideoEvent, and a switch on its
 * EventType picks one handler. Every handler logs an event tagged with
 * NavigationServiceParameters.LoginVideoUrl. Call-to-action and end events first record that URL
 * in secure storage, then either pass the deep link on or go to Dashboard as root. Error and
 * timeout go to Dashboard without recording the URL, while start and min-watch only log.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.Attributes;

namespace BelteZo.Core.Modules.Start
{
	[Preserve]
	public class VideoEvent
	{
		public VideoEventTypes EventType { get; set; }
		public string Description { get; set; }
		public long WatchDuration { get; set; }
		public long TotalDuration { get; set; }
		/// <summary>
		/// May be null. The call-to-action handler reads it with ?., so a missing call to action
		/// logs and forwards a null deep link instead of throwing.
		/// </summary>
		public CallToAction CallToAction { get; set; }
	}

	[Preserve]
	public class LoginVideoViewModel : ViewModelBase
	{
		private readonly IDeepLinkingService _deepLinkingService;
		private readonly ISecureStorage _secureStorage;

		public override string NavigationKey => "LoginVideo";
		public IAsyncCommand<VideoEvent> VideoEventAsyncCommand { get; }

		public LoginVideoViewModel(ITaskManagerFactory taskManagerFactory,
								   INavigationService navigationService,
								   IDeepLinkingService deepLinkingService,
								   ISecureStorage secureStorage)
			: base(taskManagerFactory, navigationService)
		{
			_deepLinkingService = deepLinkingService;
			_secureStorage = secureStorage;
			this.VideoEventAsyncCommand = Command<VideoEvent>.Async(this.ExecuteVideoEventCommandAsync);
		}

		private Task ExecuteVideoEventCommandAsync(VideoEvent videoEvent)
		{
			// Start is the only synchronous case, so it breaks out and returns a completed task.
			// Unlisted event types do nothing.
			switch (videoEvent.EventType)
			{
				case VideoEventTypes.CallToAction: return this.DoOnVideoCallToActionAsync(videoEvent);
				case VideoEventTypes.Error: return this.DoOnVideoErrorAsync(videoEvent);
				case VideoEventTypes.Timeout: return this.DoOnVideoTimeoutAsync();
				case VideoEventTypes.MinWatch: return this.DoOnVideoMinWatchAsync(videoEvent);
				case VideoEventTypes.Start:
					this.DoOnVideoStart(videoEvent);
					break;
				case VideoEventTypes.End: return this.DoOnVideoEndAsync(videoEvent);
				default: return Task.CompletedTask;
			}

			return Task.CompletedTask;
		}

		private async Task DoOnVideoCallToActionAsync(VideoEvent videoEvent)
		{
			var analyticsEvents = new Dictionary<string, string>
			{
				{ "video_url", NavigationServiceParameters.LoginVideoUrl },
				{ "total_duration", videoEvent.TotalDuration.ToString() },
				{ "watch_duration", videoEvent.WatchDuration.ToString() },
				{ "cta_deeplink", videoEvent.CallToAction?.DeepLink },
			};

			EventTracker.Log("login_video_cta", analyticsEvents);
			// Saving before deep-link handling means the URL is already recorded even if that
			// handling throws or navigates away.
			await SaveVideoUrlToCacheAsync(NavigationServiceParameters.LoginVideoUrl);

			// Handed to the deep-linking service for when the link cannot be handled: go to
			// Dashboard and show no error.
			var deepLinkFallbackBehaviour = new DeepLinkFallbackBehaviour
			{
				NavigateTo = "Dashboard",
				ShowError = false
			};

			// Runs the deep-link handling with the task manager's cancellation token.
			await this.TaskManager.ExecuteWithCancellationToken(ct => _deepLinkingService.HandleDeepLinkAsync(videoEvent.CallToAction?.DeepLink, ct, deepLinkFallbackBehaviour));
		}

		private void DoOnVideoStart(VideoEvent videoEvent)
		{
			var analyticsEvents = new Dictionary<string, string>
			{
				{ "video_url", NavigationServiceParameters.LoginVideoUrl },
				{ "total_duration", videoEvent.TotalDuration.ToString() },
				{ "watch_duration", videoEvent.WatchDuration.ToString() }
			};

			EventTracker.Log("login_video_start_play", analyticsEvents);
		}

		private async Task DoOnVideoEndAsync(VideoEvent videoEvent)
		{
			var analyticsEvents = new Dictionary<string, string>
			{
				{ "video_url", NavigationServiceParameters.LoginVideoUrl },
				{ "total_duration", videoEvent.TotalDuration.ToString() },
			};

			EventTracker.Log("login_video_end", analyticsEvents);
			await SaveVideoUrlToCacheAsync(NavigationServiceParameters.LoginVideoUrl);

			// The end event reaches Dashboard only after the URL is saved, so a finished video
			// counts as watched.
			await NavigateToAsync("Dashboard",NavigationLink.Root);
		}

		private async Task DoOnVideoErrorAsync(VideoEvent videoEvent)
		{
			var analyticsEvents = new Dictionary<string, string>
			{
				{ "video_url", NavigationServiceParameters.LoginVideoUrl },
				{ "total_duration", videoEvent.TotalDuration.ToString() },
				{ "watch_duration", videoEvent.WatchDuration.ToString() },
				{ "error", videoEvent.Description }
			};

			EventTracker.Log("login_video_error", analyticsEvents);
			// Unlike end, an error does not save the URL, so a failed video is not marked as
			// watched.
			await NavigateToAsync("Dashboard",NavigationLink.Root);
		}

		private async Task DoOnVideoTimeoutAsync()
		{
			var analyticsEvents = new Dictionary<string, string>
			{
				{ "video_url", NavigationServiceParameters.LoginVideoUrl }
			};

			EventTracker.Log("login_video_timeout", analyticsEvents);
			await NavigateToAsync("Dashboard",NavigationLink.Root);
		}

		private async Task SaveVideoUrlToCacheAsync(string loginVideoUrl)
		{
			// With ConfigureAwait(false), the continuation may leave the calling context. Only
			// storage calls follow, so this is acceptable here.
			var videoUrls = await _secureStorage.GetAsync<List<string>>("LoginExperimentVideoUrls").ConfigureAwait(false);

			// The condition is true when no list is stored or the URL is absent. For example, null
			// becomes [url], and [a] becomes [a, url]. If the URL is already present, nothing is
			// written.
			if (videoUrls?.Contains(loginVideoUrl) != true)
			{
				videoUrls ??= new List<string>();
				videoUrls.Add(loginVideoUrl);
				await _secureStorage.SetAsync("LoginExperimentVideoUrls", videoUrls).ConfigureAwait(false);
				// Written only when the URL is new, so repeat views keep the first timestamp. The
				// value is local time in the current culture's format.
				await _secureStorage.SetAsync("LoginVideoWatchedTimeStamp", DateTime.Now.ToString()).ConfigureAwait(false);
			}
		}

		private Task DoOnVideoMinWatchAsync(VideoEvent videoEvent)
		{
			var analyticsEvents = new Dictionary<string, string>
			{
				{ "video_url", NavigationServiceParameters.LoginVideoUrl },
				{ "total_duration", videoEvent.TotalDuration.ToString() },
				{ "watch_duration", videoEvent.WatchDuration.ToString() }
			};

			EventTracker.Log("login_video_min_watch", analyticsEvents);

			// Min-watch only logs and neither saves nor navigates.
			return Task.CompletedTask;
		}
	}
}
