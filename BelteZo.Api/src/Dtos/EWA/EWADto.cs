/*
 * Holds an EWA amount with its month and year, all as integers.
 */
namespace BelteZo.Api.Dtos.EWA
{
    public class EWADto
    {
        public int Amount { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
