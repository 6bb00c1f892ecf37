/*
 * Product offer built from a delivery date, a list of BNPLInstallmentDto options and a list of
 * BNPLProductDetailDto rows.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BNPL
{
    public class BNPLProductDto
    {
        [JsonProperty("productId")]
        public string ProductId { get; set; }

        [JsonProperty("deliveryDate")]
        public DateTime DeliveryDate { get; set; }

        /// <summary>
        /// Newtonsoft fills these read-only lists when deserializing; a missing key leaves them
        /// null.
        /// </summary>
        [JsonProperty("installments")]
        public IReadOnlyList<BNPLInstallmentDto> Installments { get; set; }

        [JsonProperty("phoneDetails")]
        public IReadOnlyList<BNPLProductDetailDto> PhoneDetails { get; set; }
    }
}
