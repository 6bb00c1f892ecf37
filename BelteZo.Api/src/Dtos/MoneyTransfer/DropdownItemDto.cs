/*
 * Pairs a string id with the text shown for it in a dropdown.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class DropdownItemDto
    {
        public string DisplayValue { get; set; }
        public string Id { get; set; }
    }
}
