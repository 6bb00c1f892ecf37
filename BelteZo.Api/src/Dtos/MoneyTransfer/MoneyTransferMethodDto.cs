/*
 * Describes one transfer method offered in a corridor: title, description, tag, provider,
 * currency, method type, rate and display data.
 */
using System;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferMethodDto
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public TagDto Tag { get; set; }

        public MoneyTransferProviderDto MoneyTransferProvider { get; set; }

        public string Code2 { get; set; }

        public string Currency { get; set; }

        public string MoneyTransferMethodType { get; set; }

        public decimal Rate { get; set; }

        /// <summary>
        /// Nullable; stays null when the payload gives no expiry, so check HasValue before use.
        /// </summary>
        public DateTime? RateExpiryDate { get; set; }

        /// <summary>
        /// Nullable as well, so items without an order need their own sorting rule.
        /// </summary>
        public int? DisplayOrder { get; set; }

        public bool IsWesternUnion { get; set; }
    }
}
