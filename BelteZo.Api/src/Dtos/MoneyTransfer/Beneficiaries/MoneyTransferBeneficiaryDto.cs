/*
 * Money transfer beneficiary as read back: personal names, bank details, transfer method, status
 * fields and whether it can take transactions.
 */
using System;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries
{
    public class MoneyTransferBeneficiaryDto
    {
        public string Id {
            get;
            set;
        }

        public MoneyTransferBeneficiaryBankDetailsDto BankDetails {
            get;
            set;
        }

        /// <summary>
        /// RemarksForFailed, Status and SubStatus are plain strings, with no set of values fixed
        /// here.
        /// </summary>
        public string RemarksForFailed {
            get;
            set;
        }

        public string CashPickUpProvider {
            get;
            set;
        }

        public string MoneyTransferPurpose {
            get;
            set;
        }

        public string TransferMethod {
            get;
            set;
        }

        /// <summary>
        /// Not nullable; a missing value becomes DateTime.MinValue.
        /// </summary>
        public DateTime BeneficiaryDate {
            get;
            set;
        }

        public bool IsManualApproval {
            get;
            set;
        }

        public string Status {
            get;
            set;
        }

        public string FirstName {
            get;
            set;
        }

        public string MiddleName {
            get;
            set;
        }

        public string LastName {
            get;
            set;
        }

        /// <summary>
        /// Stored separately and not built from FirstName, MiddleName and LastName.
        /// </summary>
        public string FullName {
            get;
            set;
        }

        public string SubStatus {
            get;
            set;
        }

        public string PhoneNumber {
            get;
            set;
        }

        public bool CanPerformTransaction {
            get;
            set;
        }


        /// <summary>
        /// An enum from the models layer; Newtonsoft accepts either its member name or its integer
        /// on read, and an absent key leaves the enum's zero value.
        /// </summary>
        public TransactionFailureReasons TransactionFailureReason {
            get;
            set;
        }

        /// <summary>
        /// Only this member has an explicit key: CountryCode2 travels as "country".
        /// </summary>
        [Newtonsoft.Json.JsonProperty("country")]
        public string CountryCode2 {
            get;
            set;
        }

        public string CountryName {
            get;
            set;
        }

        public string ProviderName {
            get;
            set;
        }

        public string ProviderLogo {
            get;
            set;
        }
    }
}
