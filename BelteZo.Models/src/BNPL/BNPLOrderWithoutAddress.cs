/*
 * Order reference by id and number only, with no delivery address.
 */
namespace BelteZo.Models.BNPL
{
    public class BNPLOrderWithoutAddress
    {
        public string OrderId { get; set; }
        public int OrderNumber { get; set; }
    }
}
