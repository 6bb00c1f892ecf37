/*
 * Definition of one biller input field: id, name, description, whether it is a phone number, data
 * type, and minimum and maximum length.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillerField
    {
        public int FieldId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsPhoneNumber { get; set; }
        public string DataType { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
    }
}
