/*
 * Pairs an operator value of type MobileOperators with a name and a description.
 */
namespace BelteZo.Models
{
    public class MobileOperator
    {
        public MobileOperators Operator { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
