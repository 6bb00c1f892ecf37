/*
 * Request to add a beneficiary by method id and reason id, with its data sent as a list of field
 * code and value pairs.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System.Collections.Generic;

    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class PostBeneficiaryRequest
    {
        public string UserId { get; set; }

        public int MoneyTransferMethodId { get; set; }

        public int MoneyTransferReasonId { get; set; }

        public List<SubmittedField> SubmittedFields { get; set; }
    }
}
