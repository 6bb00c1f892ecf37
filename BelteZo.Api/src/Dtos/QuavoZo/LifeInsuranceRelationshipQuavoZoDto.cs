/*
 * Lists relationship types, each an integer id and a name, under the "data" key alongside the
 * ValuePropsBaseDto members.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class LifeInsuranceRelationshipQuavoZoDto : ValuePropsBaseDto
    {
        [JsonProperty("data")]
        public IReadOnlyList<LifeInsuranceRelationshipResponseQuavoZoDto> Data { get; set; }
    }
    
    public class LifeInsuranceRelationshipResponseQuavoZoDto
    {
        /// <summary>
        /// Integer, like RelationshipTypeId in the nominee DTOs.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
