/*
 * Envelope for a beneficiary list call: a success flag, a reason string and the data rows.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MobileRecharge.Beneficiaries
{
    public class MobileRechargeBeneficiaryResponse
    {
        public bool IsSuccessful
        {
            get; set;
        }

        public string Reason
        {
            get; set;
        }

        /// <summary>
        /// Null when the payload omits "Data", which is a different value from an empty list.
        /// </summary>
        public IReadOnlyList<MobileRechargeBeneficiaryResponseData> Data
        {
            get; set;
        }
    }

    /// <summary>
    /// Row shape that differs from MobileRechargeBeneficiaryDto: it has an int Id and Operator,
    /// Method and Country fields, so the two types are not interchangeable.
    /// </summary>
    public class MobileRechargeBeneficiaryResponseData
    {
        public int Id
        {
            get; set;
        }

        public string FullName
        {
            get; set;
        }

        public string PhoneNumber
        {
            get; set;
        }

        public string Operator
        {
            get; set;
        }

        public string Method
        {
            get; set;
        }

        public string Country
        {
            get; set;
        }
    }
}
