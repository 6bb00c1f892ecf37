/*
 * Personal data of a beneficiary: names, country code and name, phone, provider, and a read-only
 * list of extra code and value fields.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System.Collections.Generic;

    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferBeneficiaryPersonalDetails
    {
        public string FirstName { get; set; }
        
        public string MiddleName { get; set; }
        
        public string LastName { get; set; }
        
        public string FullName { get; set; }

        public string CountryCode2 { get; set; }

        public string CountryName { get; set; }

        public string PhoneNumber { get; set; }

        public string ProviderName { get; set; }

        /// <summary>
        /// Data without its own property travels here as FieldCode and FieldValue pairs.
        /// </summary>
        public IReadOnlyList<AdditionalFields> AdditionalFields { get; set; }
    }
}
