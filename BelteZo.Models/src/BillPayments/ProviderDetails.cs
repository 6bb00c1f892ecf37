using System.Collections.Generic;

namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// The biller a payment went to, with the field values it was paid with.
    /// </summary>
    public class ProviderDetails
    {
        public string NickName { get; set; }
        public string Category { get; set; }
        public string ProviderName { get; set; }
        public IReadOnlyList<BillPaymentField> Fields { get; set; }
    }
}
