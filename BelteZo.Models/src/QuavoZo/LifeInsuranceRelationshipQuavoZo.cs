using System.Collections.Generic;

namespace BelteZo.Models.QuavoZo
{
	/// <summary>
	/// Relationship types listed in Data.
	/// </summary>
	public class LifeInsuranceRelationshipQuavoZo : ValuePropsBaseQuavoZo
	{
		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		/// <value>The data.</value>
		public IReadOnlyList<LifeInsuranceRelationshipQuavoZoResponse> Data { get; set; }
	}
}
