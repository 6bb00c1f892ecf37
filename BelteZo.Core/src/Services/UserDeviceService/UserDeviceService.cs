/*
 * Registers and checks the device's unique identifier with the user device API, sending it only in
 * encrypted form behind a fixed prefix.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Api.UserDevice;
using BelteZo.Api.Adapters;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Models.User;

namespace BelteZo.Core.Services.UserDeviceService
{
	public class UserDeviceService : IUserDeviceService
	{
		private readonly IUserDeviceApi _userDeviceApi;
		private readonly INavigationService _navigationService;

		public UserDeviceService(IUserDeviceApi userDeviceApi, INavigationService navigationService)
		{
			_userDeviceApi = userDeviceApi;
			_navigationService = navigationService;
		}

		public async Task SaveUniqueDeviceId(string deviceId, CancellationToken cancellationToken, bool IsTokenBasedAuthentication = true)
		{
			// The raw device id is not sent: it is encrypted with a constant key through
			// EncryptionHelpers, and the prefix is put in front before the request.
			string encryptDeviceId = EncryptionHelpers.EncryptString("<device-id-encryption-key>", deviceId);
			string requestDeviceId = "<api-key-prefix>" + encryptDeviceId;
			// Token-based calls pass no extra headers. Otherwise unauthenticated OTP headers are
			// built, and the flag itself is also passed on to the API call.
			Dictionary<string, string> headers = IsTokenBasedAuthentication ? null : AuthenticationHelpers.CreateHeaders(UnauthenticatedHeadersType.OTP);
			await _userDeviceApi.SaveUniqueDeviceIdAsync(requestDeviceId, cancellationToken, headers, IsTokenBasedAuthentication).ConfigureAwait(false);
		}
		public async Task<DeviceIdValidationResponse> ValidateUniqueDeviceId(string deviceId, CancellationToken cancellationToken)
		{
			// Applies the same encrypt-and-prefix steps as SaveUniqueDeviceId before asking the
			// API to validate, then adapts the DTO into a DeviceIdValidationResponse.
			string encryptDeviceId = EncryptionHelpers.EncryptString("<device-id-encryption-key>", deviceId);
			string requestDeviceId = "<api-key-prefix>" + encryptDeviceId;
			DeviceIdValidationResponseDto response = await _userDeviceApi.ValidateUniqueDeviceIdAsync(requestDeviceId, cancellationToken);
			return new DeviceIdValidationResponseAdapter().Adapt(response);
		}
	}
}
