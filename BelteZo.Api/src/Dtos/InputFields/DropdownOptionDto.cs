/*
 * One dropdown choice: the text to display and its underlying value.
 */
namespace BelteZo.Api.Dtos.InputFields
{
    public class DropdownOptionDto
    {
        public string DisplayValue { get; set; }

        public string Value { get; set; }
    }
}
