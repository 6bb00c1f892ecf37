/*
 * Turns a SaveDeviceIdRequest model into a SaveDeviceIdRequestDto by copying UniqueDeviceId and
 * Model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models.User;

namespace BelteZo.Api.Adapters
{
    public class SaveDeviceIdRequestAdapter : AdapterBase<BelteZo.Api.Dtos.SaveDeviceIdRequestDto, BelteZo.Models.User.SaveDeviceIdRequest>
    {
        public override SaveDeviceIdRequestDto Adapt(SaveDeviceIdRequest model)
        {
            // A null model returns null, so no empty request DTO is produced.
            if (model == null)
            {
                return null;
            }

            return new SaveDeviceIdRequestDto
            {
                UniqueDeviceId = model.UniqueDeviceId,
                Model = model.Model
            };
        }
    }
}
