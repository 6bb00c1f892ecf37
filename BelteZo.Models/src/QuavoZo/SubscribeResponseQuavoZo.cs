/*
 * Subscribe result: base success and error fields plus data telling whether it was a renewal.
 */
namespace BelteZo.Models.QuavoZo
{
    public class SubscribeResponseQuavoZo : ValuePropsBaseQuavoZo
    {
        public SubscribeQuavoZoData Data { get; set; }

      
    }

    public class SubscribeQuavoZoData
    {
        public bool IsRenewal { get; set; }
    }
    
}
