/*
 * Navigation item inside a FieldGroupDto, with a title, an icon and a navigation key.
 */
namespace BelteZo.Api.Dtos.InputFields
{
    public class NavigationFieldDto
    {
        public string UniqueId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string IconUrl { get; set; }

        /// <summary>
        /// Nullable, so an entry may name no next group; an absent key leaves it null.
        /// </summary>
        public int? NextFieldGroupId { get; set; }

        public string NavigationKey { get; set; }

        public string FieldType { get; set; }

        public bool IsGwHighlighted { get; set; }
    }
}
