/*
 * Response code strings for a worker not found or a failed external API call.
 */
namespace BelteZo.Models.Consts
{
    public class ILOEResponseCodes
    {
        public const string WorkerNotFound = "WorkerNotFound";

        public const string ExternalApiFailed = "ExternalApiFailed";
    }
}
