using BelteZo.Models.Attributes;
using BelteZo.Models.Consts;
using SQLite;
using PreserveAttribute = BelteZo.Models.Attributes.PreserveAttribute;

namespace BelteZo.Models.Dashboard
{
	/// <summary>
	/// Carousel card cached in SQLite under the CarouselCards table. No primary key attribute is
	/// set on Id here.
	/// </summary>
	[Preserve(AllMembers = true)]
	[Table(SqliteTableNames.CarouselCards)]
	public class CarouselCardModel
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the media URL.
		/// </summary>
		/// <value>The media URL.</value>
		public string MediaUrl { get; set; }

		/// <summary>
		/// Gets or sets the action URL.
		/// </summary>
		/// <value>The action URL.</value>
		public string ActionUrl { get; set; }

		/// <summary>
		/// Gets or sets the campaign identifier.
		/// </summary>
		/// <value>The campaign identifier.</value>
		public string CampaignId { get; set; }
	}
}
