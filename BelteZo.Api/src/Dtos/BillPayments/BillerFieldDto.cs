/*
 * Describes one input a biller requires: id, name, description, data type as a string, minimum and
 * maximum length, and whether it is a phone number.
 */
namespace BelteZo.Api.Dtos.BillPayments
{
    public class BillerFieldDto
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
