/*
 * Pairs a user id with a count for the biometrics prompt.
 */
namespace BelteZo.Models.Biometrics
{
    public class BiometricsPrompt
    {
        public string UserId { get; set; }
        public int Count { get; set; }
    }
}
