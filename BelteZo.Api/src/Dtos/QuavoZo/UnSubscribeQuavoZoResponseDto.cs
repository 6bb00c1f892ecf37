/*
 * Unsubscribe result in the shared envelope, whose data lists previous subscriptions as plain
 * strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class UnSubscribeQuavoZoResponseDto : ValuePropsBaseDto
    {
        [JsonProperty("data")]
        public UnSubscribeDataDto Data { get; set; }
    }

    public class UnSubscribeDataDto
    {
        [JsonProperty("previousSubscriptions")]
        public IReadOnlyList<string> PreviousSubscriptions { get; set; }
    }
}
