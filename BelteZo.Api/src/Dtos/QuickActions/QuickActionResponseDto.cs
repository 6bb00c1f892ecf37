/*
 * Wraps the quick-action list under the JSON key details, together with an isActive flag for the
 * whole set.
 */
using System.Collections.Generic;
using BelteZo.Api.Dtos.MiddleNav;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuickActions
{
    [Preserve(AllMembers = true)]
    public class QuickActionResponseDto
    {
        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("details")]
        public IReadOnlyList<QuickActionItemDto> Details { get; set; }
    }
}
