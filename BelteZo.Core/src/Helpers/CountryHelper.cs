/*
 * Static country data for the app: two-letter codes of the old corridor countries, a UAE Country
 * value, and a map from a corridor's three-letter code to its cash-pickup branch-locator page.
 * Members share no mutable state beyond the public OldCorridorCountries array.
 */
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Helpers
{
    public class CountryHelper
    {
        public static string[] OldCorridorCountries = { "IN", "PK", "PH", "NP", "LK", "BD" };

        /// <summary>
        /// Expression-bodied, so each read builds a new Country, and changes made to one instance
        /// never reach the next read.
        /// </summary>
        public static Country UAE => new Country
        {
            Code2 = "AE",
            Code3 = "ARE",
            Currency = "AED",
            IsdCode = "+971",
            Name = "United Arab Emirates"
        };

        /// <summary>
        /// Returns an empty string, never null, both for a null corridor and for any Code3 outside
        /// the four listed; only Code3 is read.
        /// </summary>
        public static string GetCashPickupProviderUrl(Corridor country)
        {
            var url = string.Empty;
            if (country != null)
            {
                switch (country.Code3)
                {
                    case "PHL":
                        url = "https://www.cebuanalhuillier.com/branch-locator";
                        break;
                    case "PAK":
                        url = "https://www.bankalfalah.com/branch-atm-locator";
                        break;
                    case "NPL":
                        url = "https://www.prabhubank.com/branches";
                        break;
                    case "LKA":
                        url = "https://www.cargillsbank.com/branch-atm-locator";
                        break;
                    default:
                        break;
                }
            }

            return url;
        }

        public static bool IsOldCorridorCountry(string isoCode2)
        {
            return EnumerableHelpers.Contains(OldCorridorCountries, isoCode2, null);
        }
    }
}
