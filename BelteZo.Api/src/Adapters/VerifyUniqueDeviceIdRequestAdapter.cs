/*
 * Turns a VerifyUniqueDeviceIdRequest model into its DTO, carrying only CVC and PinNumber.
 */
using BelteZo.Api.Base;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class VerifyUniqueDeviceIdRequestAdapter : AdapterBase<BelteZo.Api.Dtos.VerifyUniqueDeviceIdRequestDto, VerifyUniqueDeviceIdRequest>
    {
        public override BelteZo.Api.Dtos.VerifyUniqueDeviceIdRequestDto Adapt(VerifyUniqueDeviceIdRequest model)
        {
            if (model == null)
            {
                return null;
            }

            // The DTO name is fully qualified because this file imports only BelteZo.Api.Base and
            // BelteZo.Models.
            return new BelteZo.Api.Dtos.VerifyUniqueDeviceIdRequestDto
            {
                CVC = model.CVC,
                PinNumber = model.PinNumber,
            };
        }
    }
}
