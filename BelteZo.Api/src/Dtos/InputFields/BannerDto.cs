/*
 * Banner entry inside a FieldGroupDto; with no JsonProperty attributes here, the JSON keys follow
 * the property names.
 */
namespace BelteZo.Api.Dtos.InputFields
{
    public class BannerDto
    {
        public string UniqueId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string ContentUrl { get; set; }

        public string ContentType { get; set; }

        /// <summary>
        /// An int code whose values are not defined here.
        /// </summary>
        public int DisplayType { get; set; }
        public string IconUrl { get; set; }
        public bool IsGwHighlighted { get; set; }
    }
}
