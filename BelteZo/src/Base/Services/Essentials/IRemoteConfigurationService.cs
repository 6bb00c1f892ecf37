/*
 * Declares a fetch plus asynchronous string and boolean lookups by key; the boolean default is
 * false.
 */
using System.Threading.Tasks;

namespace BelteZo.Base.Services.Essentials
{
    public interface IRemoteConfigurationService
    {
        Task FetchAsync();

        Task<string> GetStringAsync(string key);

        Task<bool> GetBooleanAsync(string key, bool @default = false);
    }
}
