/*
 * Sends a provider id with entered field values for validation.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentFieldsValidateRequest
    {
        public int ProviderId { get; set; }
        public IReadOnlyList<InputsFieldsRequest> FieldInputs { get; set; }
    }
}
