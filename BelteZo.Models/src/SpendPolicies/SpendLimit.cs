/*
 * A decimal limit value paired with its Period as free text.
 */
namespace BelteZo.Models.SpendPolicies
{
    public class SpendLimit
    {
        public decimal Value { get; set; }

        public string Period { get; set; }
    }
}
