/*
 * Request to add a biller: a nickname, provider and category ids, and the values entered for input
 * fields.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.BillPayments
{
    [Preserve(AllMembers = true)]
    public class AddBillerPostRequest
    {
        public string NickName { get; set; }
        public int ProviderId { get; set; }
        public  int CategoryId { get; set; }
        public List<InputsFieldsRequest> InputFields { get; set; }
    }
}
