/*
 * Carries a single boolean Status flag for the EWA feature.
 */
namespace BelteZo.Api.Dtos.EWA
{
    public class EWAActiveStatusDto
    {
        public bool Status { get; set; }
    }
}
