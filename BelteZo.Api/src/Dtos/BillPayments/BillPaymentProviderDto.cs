/*
 * Bill payment provider that can hold child providers of its own type, forming a tree in which
 * each node carries its own inquiry flag and provider code.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BillPayments
{
    public class BillPaymentProviderDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ProviderLogoUrl { get; set; }

        public bool IsInquiryAvailable { get; set; }
        
        public string ProviderCode { get; set; }

        /// <summary>
        /// This is recursive: each sub-provider may have its own SubProviders.
        /// </summary>
        public IReadOnlyList<BillPaymentProviderDto> SubProviders { get; set; }
    }
}
