/*
 * A product with an id, delivery date, installment list and a list of named detail values.
 */
using System;
using System.Collections.Generic;

namespace BelteZo.Models.BNPL
{
    public class BNPLProduct
    {
        public string ProductId { get; set; }
        public DateTime DeliveryDate { get; set; }
        public IReadOnlyList<BNPLInstallment> Installments { get; set; }
        public IReadOnlyList<BNPLProductDetail> PhoneDetails { get; set; }
    }
}
