/*
 * Turns the UpdateUserDeviceInfoRequest model into an UpdateUserDeviceRequestDto by copying
 * DeviceId, Model and UserId.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.UserProfile;
using BelteZo.Models.User;

namespace BelteZo.Api.Adapters
{
    public class UpdateUserDeviceInfoRequestAdapter : AdapterBase<UpdateUserDeviceRequestDto, UpdateUserDeviceInfoRequest>
    {
        public override UpdateUserDeviceRequestDto Adapt(UpdateUserDeviceInfoRequest model)
        {
            // A null model returns null, so no DTO with empty device fields is produced.
            if (model == null)
            {
                return null;
            }

            return new UpdateUserDeviceRequestDto
            {
                DeviceId = model.DeviceId,
                Model = model.Model,
                UserId = model.UserId
            };
        }
    }
}
