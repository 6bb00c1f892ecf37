/*
 * Returns a success flag, error details and a read-only list of beneficiary summary label and
 * value rows.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class ReviewScreenDto
    {
        public bool Successful { get; set; }
        public ErrorInformationDto Error { get; set; }
        public IReadOnlyList<BeneficarySummaryDto> BeneficarySummary { get; set; }
    }
}
