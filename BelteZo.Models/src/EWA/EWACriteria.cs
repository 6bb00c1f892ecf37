using BelteZo.Models.Attributes;
using System.Collections.Generic;

namespace BelteZo.Models.EWA
{
	/// <summary>
	/// Eligibility criteria list for a salary advance, with the response code and description.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class EWACriteria
	{
		/// <summary>
		/// Gets or sets the response code.
		/// </summary>
		/// <value>The response code.</value>
		public string ResponseCode { get; set; }

		/// <summary>
		/// Gets or sets the response description.
		/// </summary>
		/// <value>The response description.</value>
		public string ResponseDescription { get; set; }

		/// <summary>
		/// Gets or sets the criteria.
		/// </summary>
		/// <value>The criteria.</value>
		public IReadOnlyList<string> Criteria { get; set; }
	}
}
