/*
 * A bill payment category: its numeric id, name and icon.
 */
namespace BelteZo.Models.BillPayments
{
    public class Category
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string IconUrl { get; set; }
    }
}
