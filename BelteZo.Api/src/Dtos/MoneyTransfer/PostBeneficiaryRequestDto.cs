/*
 * Submits a new beneficiary for a user as a method id, a reason id and a list of field code and
 * value pairs.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class PostBeneficiaryRequestDto
    {
        public string UserId { get; set; }

        public int MoneyTransferMethodId { get; set; }

        public int MoneyTransferReasonId { get; set; }

        public List<SubmittedFieldDto> SubmittedFields { get; set; }
    }
}
