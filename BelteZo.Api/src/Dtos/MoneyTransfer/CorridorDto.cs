/*
 * Describes one transfer corridor with its name, Code2 and Code3, currency, IsdCode, a popularity
 * flag and the transfer methods it offers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class CorridorDto
    {
        public string Name { get; set; }
        public string Code2 { get; set; }
        public string Code3 { get; set; }
        public string Currency { get; set; }
        public bool IsPopular { get; set; }
        public string IsdCode { get; set; }

        /// <summary>
        /// The list is read-only to consumers, but the setter can still replace it whole.
        /// </summary>
        public IReadOnlyList<MoneyTransferMethodDto> MoneyTransferMethods { get; set; }
    }
}
