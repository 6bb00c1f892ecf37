/*
 * Registers a device identifier with the backend and checks it. Save sends a PUT carrying the id
 * and a device description. Validate sends a POST with the id alone and returns the server's
 * verdict. Both go through the base class, which adds the default headers and lets caller headers
 * take over any with the same name.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Models.Api;
using Xamarin.Essentials;

namespace BelteZo.Api.Api.UserDevice
{
    public class UserDeviceApi : ApiBase, IUserDeviceApi
    {
        protected internal override string Module => "UserDevice";

        public UserDeviceApi(IApiClient apiClient,
            ITokenManager tokenManager,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer
            ) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        /// <summary>
        /// IsTokenBasedAuthentication is passed on as authenticate, so false leaves out the bearer
        /// header while the subscription and version headers are still sent. Caller headers then
        /// overwrite any default header of the same name.
        /// </summary>
        public async Task SaveUniqueDeviceIdAsync(string deviceId, CancellationToken cancellationToken, IDictionary<string, string> headers, bool IsTokenBasedAuthentication)
        {
            var endpoint = $"{UrlBase}/save";

            var request = new SaveDeviceIdRequestDto
            {
                UniqueDeviceId = deviceId,
                Model = StringsHelpers.GetValidHttpHeaderValue(DeviceInfo.Manufacturer + " " + DeviceInfo.Model + " " + DeviceInfo.Name)
            };

            await PutJsonAsync(endpoint, request, headers, cancellationToken, IsTokenBasedAuthentication).ConfigureAwait(false);
        }

        public async Task<DeviceIdValidationResponseDto> ValidateUniqueDeviceIdAsync(string deviceId, CancellationToken cancellationToken)
        {
            var endpoint = $"{UrlBase}/validate";

            var request = new SaveDeviceIdRequestDto { UniqueDeviceId = deviceId };

            return await PostJsonAsync<DeviceIdValidationResponseDto>(endpoint, request, null, cancellationToken).ConfigureAwait(false);
        }
    }
}
