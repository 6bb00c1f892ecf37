/*
 * Wraps a labour card status, kept as plain text, not typed.
 */
namespace BelteZo.Api.Dtos
{
    public class LabourCardDto
    {
        public string Status { get; set; }
    }
}
