/*
 * Holds an error message with additional details, carried in ReviewScreenDetails.Error.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class ErrorInformation
    {
        public string Message { get; set; }
        public string AdditionalDetails { get; set; }
    }
}
