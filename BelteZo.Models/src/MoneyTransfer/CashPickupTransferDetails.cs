/*
 * Cash pickup data for a transfer: the pickup pin, the text for sharing it, and the list of places
 * to collect it.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System.Collections.Generic;

    public class CashPickupTransferDetails
    {
        public string CashPickupPin { get; set; }
        public string SharePinMessageContent { get; set; }
        public List<CashPickupLocation> CashPickupLocations { get; set; }
    }
}
