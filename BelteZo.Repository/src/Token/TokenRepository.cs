/*
 * Keeps one Token object in secure storage under the fixed key "VeltalixConnectToken".
 * GetTokenAsync reads it back through the storage's generic GetAsync, SetTokenAsync stores the
 * object under that key, and ClearAsync removes it. Each call goes straight to secure storage with
 * no in-memory copy, so a cleared token is gone for later reads.
 */
using System;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Api;

namespace BelteZo.Repository.Token
{
    public class TokenRepository : ITokenRepository
    {
        #region Fields

        private readonly ISecureStorage _secureStorage;
        private readonly IJsonSerializer _jsonSerializer;

        #endregion Fields

        #region Constructors

        public TokenRepository(ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
        {
            _secureStorage = secureStorage;
            _jsonSerializer = jsonSerializer;
        }

        #endregion Constructors

        #region Methods

        public async Task<Models.Api.Token> GetTokenAsync()
        {
            return await _secureStorage.GetAsync<Models.Api.Token>(key: "VeltalixConnectToken").ConfigureAwait(false);
        }

        public async Task SetTokenAsync(Models.Api.Token token)
        {
            // Replaces any token already stored under the key.
            await _secureStorage.SetAsync(key: "VeltalixConnectToken", value: token).ConfigureAwait(false);
        }

        public async Task ClearAsync()
        {
            await _secureStorage.RemoveAsync(key: "VeltalixConnectToken").ConfigureAwait(false);
        }

        #endregion Methods
    }
}
