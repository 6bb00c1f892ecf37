/*
 * Formats a country for a list cell as its name, followed by either its dialing code or its
 * currency, as Identifier selects.
 */
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Core.Modules
{
    public class CountryCellViewModel
    {
        public Country Country { get; set; }
        public CountryIdentifier Identifier { get; set; }

        public override string ToString()
        {
            if (Country == null)
                return string.Empty;

            var currency = Country.Currency;
            var isd = Country.IsdCode;
            var extra = string.Empty;

            // For Name "Canada", IsdCode "1" and Currency "CAD", ISD gives "Canada (+1)" and
            // Currency gives "Canada - CAD". Any other identifier, or a blank code, gives just the
            // name.
            switch (Identifier)
            {
                case CountryIdentifier.ISD:
                    if (!string.IsNullOrWhiteSpace(isd)) extra = $" (+{isd})";
                    break;
                case CountryIdentifier.Currency:
                    if (!string.IsNullOrWhiteSpace(currency)) extra = $" - {currency}";
                    break;
            }

            return $"{Country.Name}{extra}";
        }
    }
}
