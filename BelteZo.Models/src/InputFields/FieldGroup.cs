using BelteZo.Models.Attributes;
using BelteZo.Models.GuidedWalkthrough;
using System.Collections.Generic;

namespace BelteZo.Models.InputFields
{
	/// <summary>
	/// A group of form fields, with its own guided walkthrough tooltip. GwTooltipIndex orders the
	/// tooltip within the tour. InputFields, NavigationFields and Banners are separate lists.
	/// LastGroupFieldId is an integer field identifier.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class FieldGroup
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>The unique identifier.</value>
		public string UniqueId { get; set; }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the index of the gw tooltip.
		/// </summary>
		/// <value>The index of the gw tooltip.</value>
		public int GwTooltipIndex { get; set; }

		/// <summary>
		/// Gets or sets the gw tooltip position.
		/// </summary>
		/// <value>The gw tooltip position.</value>
		public GwTooltipPosition GwTooltipPosition { get; set; }

		/// <summary>
		/// Gets or sets the gw tooltip title.
		/// </summary>
		/// <value>The gw tooltip title.</value>
		public string GwTooltipTitle { get; set; }

		/// <summary>
		/// Gets or sets the gw tooltip description.
		/// </summary>
		/// <value>The gw tooltip description.</value>
		public string GwTooltipDescription { get; set; }

		/// <summary>
		/// Gets or sets the gw identifier.
		/// </summary>
		/// <value>The gw identifier.</value>
		public string GwIdentifier { get; set; }

		/// <summary>
		/// Gets or sets the input fields.
		/// </summary>
		/// <value>The input fields.</value>
		public IReadOnlyList<Field> InputFields { get; set; }

		/// <summary>
		/// Gets or sets the navigation fields.
		/// </summary>
		/// <value>The navigation fields.</value>
		public IReadOnlyList<NavigationField> NavigationFields { get; set; }

		/// <summary>
		/// Gets or sets the banners.
		/// </summary>
		/// <value>The banners.</value>
		public IReadOnlyList<Banner> Banners { get; set; }

		/// <summary>
		/// Gets or sets the last group field identifier.
		/// </summary>
		/// <value>The last group field identifier.</value>
		public int LastGroupFieldId { get; set; }
	}
}
