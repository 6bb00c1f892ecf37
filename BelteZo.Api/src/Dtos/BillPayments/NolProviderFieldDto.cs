/*
 * Carries the same input description as BillerFieldDto plus the provider's logo, name and id and
 * the category id, so one object holds both the field and its provider.
 */
namespace BelteZo.Api.Dtos.BillPayments
{

    public class NolProviderFieldDto
    {
        public int FieldId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
        
        public bool IsPhoneNumber { get; set; }
        
        public string DataType { get; set; }
       
        public int MinLength { get; set; }

        public int MaxLength { get; set; }
             
        public string ProviderLogoUrl { get; set; }

        public string ProviderName { get; set; }
            
        public int ProviderId { get; set; }

        public int CategoryId { get; set; }
    }
}
