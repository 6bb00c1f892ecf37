/*
 * One way to send money through a corridor, with its title, description, tag, provider, rate and
 * display order.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System;

    public class MoneyTransferCorridorMethod
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public Tag Tag { get; set; }

        public ProviderDetails ProviderDetails { get; set; }

        public string Code2 { get; set; }

        public string MoneyTransferMethodType { get; set; }

        public decimal Rate { get; set; }

        /// <summary>
        /// Null when no rate expiry was given.
        /// </summary>
        public DateTime? RateExpiryDate { get; set; }

        /// <summary>
        /// Nullable, so a method may arrive without an order value.
        /// </summary>
        public int? DisplayOrder { get; set; }

        public bool IsWesternUnion { get; set; }
    }
}
