/*
 * Product offered by a biller, with id, name, amount and an enabled flag; the keys follow the
 * property names.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BillPayments
{
    public class BillPaymentProductDto
    {
        public int ProductId { get; set; }

        public string ProductName { get; set; }

        public TransactionAmountDto ProductAmount { get; set; }

        public bool ProductEnabled { get; set; }
    }
}
