/*
 * Defines the request and response for adding a life insurance nominee, plus a wrapper that puts
 * the response under "data" beside the ValuePropsBaseDto members.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.QuavoZo
{
    using System.Collections.Generic;
    
    using Newtonsoft.Json;


    public class LifeInsuranceAddNomineeDataResponseQuavoZoDto : ValuePropsBaseDto
    {
        [JsonProperty("data")]
        public LifeInsuranceAddNomineeResponseQuavoZoDto Data { get; set; }
    }
    
    /// <summary>
    /// Sent with name, integer relationship type id, country code and phone number, each under a
    /// camel-case key.
    /// </summary>
    public class LifeInsuranceAddNomineeRequestQuavoZoDto
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("relationshipTypeId")]
        public int RelationshipTypeId { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }
    }

    /// <summary>
    /// Echoes the request fields and adds a string Id and a list of policy detail strings.
    /// </summary>
    public class LifeInsuranceAddNomineeResponseQuavoZoDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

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
