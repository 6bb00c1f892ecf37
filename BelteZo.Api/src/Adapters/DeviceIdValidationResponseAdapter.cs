/*
 * Maps the device ID validation response by keeping its status and running both the login video
 * set and the CVV video set through ILOEVideoAdapter, each with its own adapter instance.
 */
using BelteZo.Api.Adapters.ILOE;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models.User;

namespace BelteZo.Api.Adapters
{
    public class DeviceIdValidationResponseAdapter : AdapterBase<DeviceIdValidationResponseDto, DeviceIdValidationResponse>
    {
        public override DeviceIdValidationResponse Adapt(DeviceIdValidationResponseDto dto)
        {
            // A null response maps to null, so neither video set is read.
            if (dto == null)
                return null;

            return new DeviceIdValidationResponse
            {
                ValidationStatus = dto.ValidationStatus,
                DeviceBindingLoginVideos = new ILOEVideoAdapter().Adapt(dto.DeviceBindingLoginVideos),
                DeviceBindingCvvVideos = new ILOEVideoAdapter().Adapt(dto.DeviceBindingCvvVideos)
            };
        }
    }
}
