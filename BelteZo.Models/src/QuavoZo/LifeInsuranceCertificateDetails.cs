namespace BelteZo.Models.QuavoZo
{
    /// <summary>
    /// Certificate payload in Data, as a string.
    /// </summary>
    public class LifeInsuranceCertificateDetails : ValuePropsBaseQuavoZo
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public string Data { get; set; }
    }
}
