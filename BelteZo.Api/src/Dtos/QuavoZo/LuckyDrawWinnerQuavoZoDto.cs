/*
 * Wraps a list of lucky draw winners under "data" in the success/error envelope from
 * ValuePropsBaseDto.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class LuckyDrawWinnerQuavoZoDto : ValuePropsBaseDto
    {
        [JsonProperty("data")]
        public IReadOnlyList<LuckyDrawWinnersDetailsDto> Data { get; set; }
    }
}
