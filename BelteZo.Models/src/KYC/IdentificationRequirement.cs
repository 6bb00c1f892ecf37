using System;

namespace BelteZo.Models.KYC
{
	/// <summary>
	/// One KYC requirement. Index gives its display position.
	/// </summary>
	public class IdentificationRequirement
	{
		/// <summary>
		/// Gets or sets the index.
		/// </summary>
		/// <value>The index.</value>
		public int Index { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }
	}
}
