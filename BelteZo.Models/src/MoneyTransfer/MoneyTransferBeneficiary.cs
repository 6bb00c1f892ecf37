/*
 * Describes a saved money transfer beneficiary: bank details, status, provider, country and name
 * parts. It also builds display initials and a full name from those parts. Both helpers read only
 * FirstName, MiddleName and LastName, trimming each and treating null as empty; the stored
 * FullName property is not consulted.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System;

    using BelteZo.Models.Attributes;
    using BelteZo.Models.MoneyTransfer.BankSearch;

    [Preserve(AllMembers = true)]
    public class MoneyTransferBeneficiary
    {
        public string Id { get; set; }

        public MoneyTransferBeneficiaryBankDetails BankDetails { get; set; }

        public string RemarksForFailed { get; set; }

        public string MoneyTransferPurpose { get; set; }

        public string TransferMethod { get; set; }
        
        public DateTime BeneficiaryDate { get; set; }

        public bool IsManualApproval { get; set; }
        
        public string Status { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string FullName { get; set; }

        public string CountryName { get; set; }

        public string CountryCode2 { get; set; }

        public string CashPickUpProvider { get; set; }

        public string SubStatus { get; set; }

        public string PhoneNumber { get; set; }

        public bool CanPerformTransaction { get; set; }

        public TransactionFailureReasons TransactionFailureReason { get; set; }

        public string ProviderName { get; set; }

        public string ProviderLogo { get; set; }

        /// <summary>
        /// Takes the first character of the trimmed first and last names, keeping their case and
        /// ignoring the middle name. It returns null when either part is null, empty or all spaces.
        /// For example FirstName " x " and LastName "Yz" give "xY", while LastName " " gives null.
        /// </summary>
        public string GetInitials()
        {
            var firstName = FirstName?.Trim() ?? string.Empty;

            if (firstName.Length == 0)
            {
                return null;
            }

            var lastName = LastName?.Trim() ?? string.Empty;

            if (lastName.Length == 0)
            {
                return null;
            }

            return $"{firstName[0]}{lastName[0]}";
        }

        /// <summary>
        /// Joins the three trimmed parts with single spaces, so an empty middle name first yields
        /// "A  B" with two spaces. ModelHelpers.RemoveExcessWhiteSpace then does the final
        /// formatting.
        /// </summary>
        public string GetFullName()
        {
            var firstName = FirstName?.Trim() ?? string.Empty;
            var middleName = MiddleName?.Trim() ?? string.Empty;
            var lastName = LastName?.Trim() ?? string.Empty;

            var unformattedName = firstName + " " + middleName + " " + lastName;

            return ModelHelpers.RemoveExcessWhiteSpace(unformattedName);
        }
    }
}
