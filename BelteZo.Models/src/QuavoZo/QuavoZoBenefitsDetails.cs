/*
 * Benefit pricing record with an integer id and its prices kept as strings.
 */
namespace BelteZo.Models.QuavoZo
{
    public class QuavoZoBenefitsDetails
    {
        public int id { get; set; }

        public string previousPrice { get; set; }

        public string strikeThrough { get; set; }

        public string currentPrice { get; set; }
    }
}
