/*
 * Converts cash pickup transfer details both ways between DTO and model. The PIN and the
 * share-message text are copied unchanged, and the locations are handed to
 * CashPickupLocationAdapter in the matching direction. Both adapters must therefore agree on the
 * location fields.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters
{
    public class CashPickupTransferDetailsAdapter : AdapterBase<CashPickupTransferDetailsDto, CashPickupTransferDetails>
    {
        public override CashPickupTransferDetails Adapt(CashPickupTransferDetailsDto dto)
        {
            // Missing details map to null, so callers must check the result before reading the
            // pickup PIN.
            if (dto == null)
                return null;
            // The locations use the CashPickupLocationAdapter overload that fits the
            // CashPickupLocations type, and the reverse method below relies on the same pairing.
            return new CashPickupTransferDetails
            {
                CashPickupPin = dto.CashPickupPin,
                SharePinMessageContent = dto.SharePinMessageContent,
                CashPickupLocations = new CashPickupLocationAdapter().Adapt(dto.CashPickupLocations)
            };
        }

        public override CashPickupTransferDetailsDto Adapt(CashPickupTransferDetails model)
        {
            if (model == null)
                return null;
            return new CashPickupTransferDetailsDto
            {
                CashPickupPin = model.CashPickupPin,
                SharePinMessageContent = model.SharePinMessageContent,
                CashPickupLocations = new CashPickupLocationAdapter().Adapt(model.CashPickupLocations)
            };
        }
    }
}
