/*
 * Groups a cash pickup pin, the message text for sharing it, and the list of pickup locations.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class CashPickupTransferDetailsDto
    {
        public string CashPickupPin { get; set; }
        public string SharePinMessageContent { get; set; }
        public List<CashPickupLocationDto> CashPickupLocations { get; set; }
    }
}
