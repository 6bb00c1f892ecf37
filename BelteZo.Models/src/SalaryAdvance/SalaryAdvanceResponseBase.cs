/*
 * Response code, description and receipt link returned by salary advance calls.
 */
namespace BelteZo.Models.SalaryAdvance
{
    public class SalaryAdvanceResponseBase
    {
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
        public string ReceiptUrl { get; set; }
    }
}
