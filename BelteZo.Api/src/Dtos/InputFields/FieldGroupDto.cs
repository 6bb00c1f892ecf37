/*
 * A group of input fields, navigation fields and banners, together with the Gw tooltip settings
 * for the guided walkthrough.
 */
using BelteZo.Models.GuidedWalkthrough;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.InputFields
{
    public class FieldGroupDto
    {
        public int Id { get; set; }
        public string UniqueId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Defaults to 0 when absent, and GwTooltipPosition likewise defaults to that enum's zero
        /// value.
        /// </summary>
        public int GwTooltipIndex { get; set; }
        public GwTooltipPosition GwTooltipPosition { get; set; }
        public string GwTooltipTitle { get; set; }
        public string GwTooltipDescription { get; set; }
        public string GwIdentifier { get; set; }
        public IReadOnlyList<FieldDto> InputFields { get; set; }
        public IReadOnlyList<NavigationFieldDto> NavigationFields { get; set; }
        public IReadOnlyList<BannerDto> Banners { get; set; }
    }
}
