/*
 * Bill payment category with id, display name and icon URL.
 */
namespace BelteZo.Api.Dtos.BillPayments
{
    public class CategoryDto
    {
        public int CategoryId { get; set; }

        public string CategoryName { get; set; }

        public string IconUrl { get; set; }
    }
}
