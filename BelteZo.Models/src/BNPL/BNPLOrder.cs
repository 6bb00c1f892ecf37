/*
 * An order with id and number, delivery date, installment amount as a string, product details and
 * delivery address.
 */
using System;

namespace BelteZo.Models.BNPL
{
    public class BNPLOrder
    {
        public string OrderId { get; set; }
        public int OrderNumber { get; set; }
        public DateTime DeliveryDate { get; set; }
        public string InstallmentAmount { get; set; }
        public BNPLOrderProductDetails ProductDetails { get; set; }
        public BNPLDeliveryAddress DeliveryAddress { get; set; }
    }
}
