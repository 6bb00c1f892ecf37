using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Modules
{
    public class CorridorCellViewModel
    {
        public Corridor Country { get; set; }

        public CountryIdentifier Identifier { get; set; }

        /// <summary>
        /// Gives the display text, e.g. "Name - Currency" for Currency with a currency, otherwise just
        /// the name.
        /// </summary>
        public override string ToString()
        {
            // A cell with no corridor shows as empty text instead of failing.
            if (Country == null)
            {
                return string.Empty;
            }

            var currency = Country.Currency;

            var currencySuffix = string.Empty;

            // The suffix is skipped when the currency is null or blank, avoiding a trailing " - ".
            if (Identifier == CountryIdentifier.Currency && !string.IsNullOrWhiteSpace(currency))
            {
                currencySuffix = $" - {currency}";
            }

            return $"{Country.Name}{currencySuffix}";
        }
    }
}
