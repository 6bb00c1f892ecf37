/*
 * Carries a response code and its description as two plain settable strings.
 */
namespace BelteZo.Models
{
    public class ApiResponseBase
    {
    	public string ResponseCode { get; set; }

        public string ResponseDescription { get; set; }
    }
}
