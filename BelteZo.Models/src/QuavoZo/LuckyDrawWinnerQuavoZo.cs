/*
 * Response that adds a winners list to the base success and error fields.
 */
using System.Collections.Generic;

namespace BelteZo.Models.QuavoZo
{
    public class LuckyDrawWinnerQuavoZo : ValuePropsBaseQuavoZo
    {
        public IReadOnlyList<LuckyDrawWinnersDetails> data { get; set; }
    }
}
