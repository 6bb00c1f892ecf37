/*
 * Personal details block sent as "beneficiary" inside MoneyTransferBeneficiaryRequestDto, with an
 * explicit camelCase key on every member.
 */
using BelteZo.Models.Attributes;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferBeneficiaryPersonalDetailsDto
    {
        [Newtonsoft.Json.JsonProperty("firstName")]
        public string FirstName {
            get;
            set;
        }

        [Newtonsoft.Json.JsonProperty("middleName")]
        public string MiddleName {
            get;
            set;
        }

        [Newtonsoft.Json.JsonProperty("lastName")]
        public string LastName {
            get;
            set;
        }

        /// <summary>
        /// Sent as given; nothing here builds it from the name parts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fullName")]
        public string FullName {
            get;
            set;
        }

        /// <summary>
        /// Travels as "country", the same key that MoneyTransferBeneficiaryDto uses for
        /// CountryCode2.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("country")]
        public string CountryCode2 {
            get;
            set;
        }

        [Newtonsoft.Json.JsonProperty("countryName")]
        public string CountryName {
            get;
            set;
        }

        [Newtonsoft.Json.JsonProperty("phoneNumber")]
        public string PhoneNumber {
            get;
            set;
        }

        [Newtonsoft.Json.JsonProperty("providerName")]
        public string ProviderName {
            get;
            set;
        }

        /// <summary>
        /// A list of AdditionalFieldsDto entries that is null when the key is absent, which differs
        /// from an empty list.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("additionalFields")]
        public IReadOnlyList<AdditionalFieldsDto> AdditionalFields {
            get;
            set;
        }
    }
}
