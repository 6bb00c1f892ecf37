namespace BelteZo.Models.HR.LeaveManagement
{
    /// <summary>
    /// Probation and department checks that gate leave requests.
    /// </summary>
    public class ProbationStatus
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is in probation.
        /// </summary>
        /// <value><c>true</c> if this instance is in probation; otherwise, <c>false</c>.</value>
        public bool IsInProbation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [department not exists].
        /// </summary>
        /// <value><c>true</c> if [department not exists]; otherwise, <c>false</c>.</value>
        public bool DepartmentNotExists { get; set; }
    }
}
