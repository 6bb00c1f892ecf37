/*
 * Name and value pair for a product detail, with a highlight flag.
 */
namespace BelteZo.Models.BNPL
{
    public class BNPLProductDetail
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsHighlighted { get; set; }
    }
}
