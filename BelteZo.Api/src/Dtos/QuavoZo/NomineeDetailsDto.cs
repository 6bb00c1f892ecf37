/*
 * Nominee record with a Guid id, name, numeric relationship type, country code, phone number and a
 * list of policy detail strings. A missing "id" deserializes as Guid.Empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class NomineeDetailsDto
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("relationshipTypeId")]
        public int RelationshipTypeId { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("policyDetails")]
        public IReadOnlyList<string> PolicyDetails { get; set; }
    }
}
