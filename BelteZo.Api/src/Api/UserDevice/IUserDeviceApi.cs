using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;

namespace BelteZo.Api.Api.UserDevice
{
    public interface IUserDeviceApi
    {
        /// <summary>
        /// The flag decides only whether the bearer token is added; the supplied headers are
        /// always sent.
        /// </summary>
        Task SaveUniqueDeviceIdAsync(
            string deviceId,
            CancellationToken cancellationToken,
            IDictionary<string, string> headers,
            bool IsTokenBasedAuthentication);

        /// <summary>
        /// Validation returns a response object rather than a plain flag.
        /// </summary>
        Task<DeviceIdValidationResponseDto> ValidateUniqueDeviceIdAsync(
            string deviceId,
            CancellationToken cancellationToken);
    }
}
