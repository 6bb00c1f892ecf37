/*
 * Declares saving a device id and validating one into a DeviceIdValidationResponse.
 * SaveUniqueDeviceId also needs an IsTokenBasedAuthentication flag, which comes after the
 * CancellationToken.
 */
using BelteZo.Models.User;

namespace BelteZo.Core.Services.UserDeviceService
{
    public interface IUserDeviceService
    {
        Task SaveUniqueDeviceId(string device, CancellationToken cancellationToken, bool IsTokenBasedAuthentication);

        Task<DeviceIdValidationResponse> ValidateUniqueDeviceId(string deviceId, CancellationToken cancellationToken);
    }
}
