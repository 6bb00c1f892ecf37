/*
 * Bill payment provider with id, name, logo, inquiry flag and code. SubProviders holds providers
 * of the same type, so providers can nest to any depth.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentProvider
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ProviderLogoUrl { get; set; }
        public bool IsInquiryAvailable { get; set; }
        public string ProviderCode { get; set; }
        public IReadOnlyList<BillPaymentProvider> SubProviders { get; set; }
    }
}
