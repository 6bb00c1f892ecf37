/*
 * Pairs the text shown in a dropdown with the id that identifies the entry.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class DropdownItem
    {
        public string DisplayValue { get; set; }

        public string Id { get; set; }
    }
}
