using System.Collections.Generic;

namespace BelteZo.Models.MoneyTransfer
{
    /// <summary>
    /// A country money can be sent to, with the transfer methods it offers.
    /// </summary>
    public class Corridor
    {
        public string Name { get; set; }
        public string Code2 { get; set; }
        public string Code3 { get; set; }
        public string Currency { get; set; }
        public bool IsPopular { get; set; }
        public string IsdCode { get; set; }
        public IReadOnlyList<MoneyTransferCorridorMethod> MoneyTransferMethods { get; set; }
    }
}
