namespace BelteZo.Models.QuavoZo
{
    /// <summary>
    /// Wraps the nominee added in the Data property.
    /// </summary>
    public class LifeInsuranceAddNomineeDataResponseQuavoZo : ValuePropsBaseQuavoZo
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public LifeInsuranceAddNomineeResponseQuavoZo Data { get; set; }
    }
}
