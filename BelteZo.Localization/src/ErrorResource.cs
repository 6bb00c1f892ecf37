/*
 * Carries a handled flag with message and error text, set one by one or together through the
 * three-argument constructor.
 */
namespace BelteZo.Localization
{
    public class ErrorResource
    {
        public bool Handled { get; set; }
        public string Message { get; set; }
        public string Error { get; set; }

        /// <summary>
        /// Leaves Handled false and both strings null until assigned.
        /// </summary>
        public ErrorResource()
        {

        }

        public ErrorResource(bool exists, string message, string error)
        {
            // The exists argument is stored as Handled.
            Handled = exists;
            Message = message;
            Error = error;
        }
    }
}
