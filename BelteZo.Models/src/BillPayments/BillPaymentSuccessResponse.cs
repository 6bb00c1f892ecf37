using System.Collections.Generic;

namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// Content of the screen after a payment: tips and videos.
    /// </summary>
    public class BillPaymentSuccessResponse
    {
        public List<string> Tips { get; set; }
        public List<VideoDetails> Video { get; set; }
    }
}
