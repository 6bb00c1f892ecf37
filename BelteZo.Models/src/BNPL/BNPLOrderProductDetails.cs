/*
 * Product description, image URL and price, with the price kept as text.
 */
using BelteZo.Models.Api;

namespace BelteZo.Models.BNPL
{
    public class BNPLOrderProductDetails
    {
        public string Description { get; set; }
        public string Price { get; set; }
        public string ImageUrl { get; set; }
    }
}
