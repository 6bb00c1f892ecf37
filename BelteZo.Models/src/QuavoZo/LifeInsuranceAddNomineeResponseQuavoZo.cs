using System.Collections.Generic;

namespace BelteZo.Models.QuavoZo
{
	/// <summary>
	/// The stored nominee as returned. It also includes the policy detail lines.
	/// </summary>
	public class LifeInsuranceAddNomineeResponseQuavoZo
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the type of the relationship.
		/// </summary>
		/// <value>The type of the relationship.</value>
		public int RelationshipTypeId { get; set; }

		/// <summary>
		/// Gets or sets the country code.
		/// </summary>
		/// <value>The country code.</value>
		public string CountryCode { get; set; }

		/// <summary>
		/// Gets or sets the phone number.
		/// </summary>
		/// <value>The phone number.</value>
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Gets or sets the policy details.
		/// </summary>
		/// <value>The policy details.</value>
		public IReadOnlyList<string> PolicyDetails { get; set; }
	}
}
