/*
 * Holds only the order id and number, without the delivery address that BNPLOrderDto carries.
 */
namespace BelteZo.Api.Dtos.BNPL
{
    public class BNPLOrderWithoutAddressDto
    {
        public string OrderId { get; set; }

        public int OrderNumber { get; set; }
    }
}
