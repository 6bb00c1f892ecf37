/*
 * Reads app settings from Firebase Remote Config: FetchAsync downloads and activates values, then
 * the getters read active values by key. Errors go to the event tracker and are replaced by an
 * empty string or the caller's default.
 */
using System;
using System.Threading.Tasks;
using Firebase.RemoteConfig;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Monitoring;

namespace BelteZo.Droid.ViewServices
{
	public class AndroidRemoteConfigurationService : IRemoteConfigurationService
	{
		private readonly IEventTrackingManager _eventTrackingManager;

		public AndroidRemoteConfigurationService(IEventTrackingManager eventTrackingManager)
		{
			_eventTrackingManager = eventTrackingManager;
		}

		public async Task FetchAsync()
		{
			try
			{
				await FirebaseRemoteConfig.Instance.FetchAsync();
				FirebaseRemoteConfig.Instance.Activate();

				await Task.Delay(100);

			}
			catch (Exception ex)
			{
				await _eventTrackingManager.ErrorAsync(ex);
			}
		}

		public async Task<string> GetStringAsync(string key)
		{
			if (string.IsNullOrWhiteSpace(key))
			{
				return string.Empty;
			}

			try
			{
				return FirebaseRemoteConfig.Instance.GetString(key);
			}
			catch (Exception ex)
            {
				await _eventTrackingManager.ErrorAsync(ex);
				return string.Empty;
            }
		}

		public async Task<bool> GetBooleanAsync(string key, bool @default = false)
		{
			if (string.IsNullOrWhiteSpace(key))
			{
				return @default;
			}

			try
			{
				return FirebaseRemoteConfig.Instance.GetBoolean(key);
			}
			catch (Exception ex)
			{
				await _eventTrackingManager.ErrorAsync(ex);
				return @default;
			}
		}
	}
}
