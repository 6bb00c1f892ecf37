/*
 * Abstract base that gives each response a success flag and error text.
 */
namespace BelteZo.Models.QuavoZo
{
    public abstract class ValuePropsBaseQuavoZo
    {
        public bool Successful { get; set; }
        public string Error { get; set; }
    }
}
