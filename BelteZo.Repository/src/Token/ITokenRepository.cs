/*
 * Contract to get, set and clear one stored API token, without any key.
 */
using BelteZo.Models.Api;
using System.Threading.Tasks;

namespace BelteZo.Repository.Token
{
    public interface ITokenRepository
    {
        Task<Models.Api.Token> GetTokenAsync();

        Task SetTokenAsync(Models.Api.Token token);

        Task ClearAsync();
    }
}
