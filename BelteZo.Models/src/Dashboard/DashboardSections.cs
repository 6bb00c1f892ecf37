using BelteZo.Models.Attributes;
using BelteZo.Models.DashboardMiddleNav;
using BelteZo.Models.Subscriptions;

namespace BelteZo.Models.Dashboard
{
	/// <summary>
	/// Dashboard sections that are loaded together.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class DashboardSections
	{
		/// <summary>
		/// Gets or sets the subscriptions response.
		/// </summary>
		/// <value>The subscriptions response.</value>
		public SubscriptionsResponse SubscriptionsResponse { get; set; }

		/// <summary>
		/// Gets or sets the quick action response.
		/// </summary>
		/// <value>The quick action response.</value>
		public QuickActionResponse QuickActionResponse { get; set; }
	}
}
