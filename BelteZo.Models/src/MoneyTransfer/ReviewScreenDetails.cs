/*
 * A review screen result: a success flag, error information, and the beneficiary summary lines.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System.Collections.Generic;

    public class ReviewScreenDetails
    {
        public bool Successful { get; set; }

        public ErrorInformation Error { get; set; }

        public IReadOnlyList<BeneficarySummary> BeneficarySummary { get; set; }
    }
}
