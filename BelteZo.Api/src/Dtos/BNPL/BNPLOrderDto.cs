/*
 * Order as received in JSON, joining a product summary and a delivery address into one object.
 */
using System;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BNPL
{
    public class BNPLOrderDto
    {
        [JsonProperty("orderId")]
        public string OrderId { get; set; }

        [JsonProperty("orderNumber")]
        public int OrderNumber { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so a missing key leaves DateTime.MinValue rather than
        /// null.
        /// </summary>
        [JsonProperty("deliveryDate")]
        public DateTime DeliveryDate { get; set; }

        /// <summary>
        /// The amount stays a string and is not parsed.
        /// </summary>
        [JsonProperty("installmentAmount")]
        public string InstallmentAmount { get; set; }

        [JsonProperty("product")]
        public BNPLOrderProductDetailsDto Product { get; set; }

        /// <summary>
        /// JSON "deliveryAddress" lands in DeliverAddress; the property spelling does not affect
        /// the wire key.
        /// </summary>
        [JsonProperty("deliveryAddress")]
        public BNPLDeliveryAddressDto DeliverAddress { get; set; }
    }
}
