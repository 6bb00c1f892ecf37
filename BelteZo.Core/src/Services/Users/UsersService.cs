/*
 * Provides the signed-in user's profile, card and account operations by combining the users API, a
 * local users repository and a cache service. The user id and profile are read from the repository
 * and sent with API calls. Profile changes are written back through SaveUserProfileToCacheAsync,
 * which also keeps Configuration.UserRole in step. Card balance and latest transactions are cached
 * only while both a Globals flag and a remote configuration flag are on. Role-based bottom
 * navigation items are loaded from remote configuration into Globals.UserRoles.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.Card;
using BelteZo.Api.Adapters.EmiratesId;
using BelteZo.Api.Api.Users;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Core.Helpers;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Card;
using BelteZo.Models.Configurations;
using BelteZo.Models.EmiratesId;
using BelteZo.Models.KYC;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Models.User;
using BelteZo.Repository.Cache;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Repository.Users;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

#endregion

namespace BelteZo.Core.Services.Users;

public class UsersService : IUsersService
{
    #region Fields

    private readonly IUsersApi _usersApi;
    private readonly IUsersRepository _usersRepository;
    private readonly IEventTrackingManager _eventTrackingManager;
    private readonly IRemoteConfigurationService _remoteConfigurationService;
    private readonly ICacheService _cacheService;
    private readonly IJsonSerializer _jsonSerializer;

    #endregion

    #region Ctor

    public UsersService(
        IUsersApi usersApi,
        IUsersRepository usersRepository,
        IEventTrackingManager eventTrackingManager,
        IRemoteConfigurationService remoteConfigurationService,
        ICacheService cacheService,
        IJsonSerializer jsonSerializer)
    {
        _usersApi = usersApi;
        _usersRepository = usersRepository;
        _eventTrackingManager = eventTrackingManager;
        _remoteConfigurationService = remoteConfigurationService;
        _cacheService = cacheService;
        _jsonSerializer = jsonSerializer;
    }

    #endregion

    #region Methods

    /// <summary>
    /// This reads only the local repository and makes no API call. Callers below treat a null
    /// result as having no cached profile.
    /// </summary>
    public async Task<UserProfile> GetUserProfileFromCacheAsync(CancellationToken cancellationToken)
    {
        return await _usersRepository.GetUserProfileAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// The number is normalised with the API formatter and the profile is fetched from the API. A
    /// null result or a blank Id is rejected with InvalidUserProfileException. On success
    /// Configuration.UserRole is set, but the profile is not written to the cache.
    /// </summary>
    public async Task<UserProfile> GetUserProfileByPhoneNumberAsync(string phoneNumber, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        var dto = await _usersApi.GetUserProfileByPhoneNumberAsync(phoneNumber, cancellationToken).ConfigureAwait(false);
        var userProfile =  new UserProfileAdapter().Adapt(dto);
        if (string.IsNullOrWhiteSpace(userProfile?.Id))
        {
            throw new InvalidUserProfileException($"NULL GetUserProfileByPhoneNumberAsync => {phoneNumber}");
        }
        Configuration.UserRole = userProfile.Role;
        return userProfile;
    }

    public async Task<string> GetUserIdAsync(CancellationToken cancellationToken)
    {
        return await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
    }

    public async Task<string> GetUserPhoneNumberAsync(CancellationToken cancellationToken)
    {
        var userProfile = await GetUserProfileFromCacheAsync(cancellationToken).ConfigureAwait(false);
        // Returns null when no profile is cached.
        return userProfile?.PhoneNumber;
    }

    /// <summary>
    /// Does nothing when no profile is cached. The server is updated first, so if that call throws,
    /// neither the cache nor the tracking profile changes.
    /// </summary>
    public async Task UpdateEmailAsync(string email, CancellationToken cancellationToken)
    {
        var userProfile = await GetUserProfileFromCacheAsync(cancellationToken).ConfigureAwait(false);
        if (userProfile is null)
        {
            return;
        }
        await _usersApi.UpdateEmailAsync(userProfile.Id, email, cancellationToken).ConfigureAwait(false);
        userProfile.Email = email;
        await SaveUserProfileToCacheAsync(userProfile, cancellationToken).ConfigureAwait(false);
        await _eventTrackingManager?.UpdateUserProfileAsync("Email", userProfile.Email);
    }

    /// <summary>
    /// After sending the identity document update, the profile is reloaded from the API by the
    /// cached phone number. This lets the cache and the tracking profile pick up server-side
    /// changes such as EmiratesIdStatus and RmtProfileStatus.
    /// </summary>
    public async Task UpdateEmiratesIdAsync(UpdateEmiratesIdRequest request, IdentificationDocumentType documentType, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            return;
        }
        var userProfile = await GetUserProfileFromCacheAsync(cancellationToken).ConfigureAwait(false);
        request.UserId = userProfile?.Id;
        var dto = new UpdateEmiratesIdRequestAdapter().Adapt(request);
        await _usersApi.UpdateEmiratesIdAsync(dto, documentType, cancellationToken).ConfigureAwait(false);
        // Turns off card balance caching for later GetCardBalanceDetailsAsync calls while this
        // flag stays false.
        Globals.IsCardBalanceCacheEnabled = false;
        userProfile = await GetUserProfileByPhoneNumberAsync(userProfile.PhoneNumber, cancellationToken).ConfigureAwait(false);
        if (userProfile is null)
        {
            return;
        }
        await SaveUserProfileToCacheAsync(userProfile, cancellationToken).ConfigureAwait(false);

        Dictionary<string, string> parameters = new()
        {
            ["EmiratesIdStatus"] = userProfile.EmiratesIdStatus,
            ["Name"] = userProfile.GetFullName(),
            ["FirstName"] = userProfile.FirstName,
            ["LastName"] = userProfile.LastName,
            ["Nationality"] = userProfile.Nationality,
            ["RmtProfileStatus"] = userProfile.RmtProfileStatus,
            ["Role"] = userProfile.Role,
        };
        await _eventTrackingManager.UpdateUserProfileAsync(parameters);
    }

    public async Task UpdatePasswordAsync(string newPassword, CancellationToken cancellationToken)
    {
        // A blank or whitespace password is ignored without an error.
        if (string.IsNullOrWhiteSpace(newPassword))
        {
            return;
        }
        var userId = await GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        await _usersApi.UpdatePasswordAsync(userId, newPassword, cancellationToken).ConfigureAwait(false);
    }

    public async Task UpdatePhoneNumberAsync(string phoneNumber, CancellationToken cancellationToken)
    {
        var userId = await GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        // The formatted number is both sent and stored in the cache, so the cached profile matches
        // what the server received. Event tracking gets the number in a second format.
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        await _usersApi.UpdatePhoneNumberAsync(userId, phoneNumber, cancellationToken).ConfigureAwait(false);
        var userProfile = await GetUserProfileFromCacheAsync(cancellationToken).ConfigureAwait(false);
        if (userProfile is null)
        {
            return;
        }
        userProfile.PhoneNumber = phoneNumber;
        await SaveUserProfileToCacheAsync(userProfile, cancellationToken).ConfigureAwait(false);
        Dictionary<string, string> parameters = new()
        {
            ["Phone"] = PhoneNumberHelpers.FormatUaePhoneNumberForEvvaDor(phoneNumber)
        };
        await _eventTrackingManager.UpdateUserProfileAsync(parameters);
    }

    /// <summary>
    /// The profile is re-fetched from the API using the cached phone number instead of relying on
    /// the cached status. The user is eligible only when RmtProfileStatus equals Created, ignoring
    /// case.
    /// </summary>
    public async Task<bool> IsUserEligibleForMoneyTransferAsync(CancellationToken cancellationToken)
    {
        var profile = await GetUserProfileFromCacheAsync(cancellationToken).ConfigureAwait(false);
        var userProfile = await GetUserProfileByPhoneNumberAsync(profile?.PhoneNumber, cancellationToken).ConfigureAwait(false);
        return StringsHelpers.EqualsCI(userProfile?.RmtProfileStatus, "Created");
    }

    public async Task<string> VerifyRegisteredPasswordAsync(string password, CancellationToken cancellationToken)
    {
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        return await _usersApi.VerifyRegisteredPasswordAsync(userId, password, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Each profile write in this class goes through here, so Configuration.UserRole follows the
    /// cached role. A null profile also sets the role to null.
    /// </summary>
    public async Task SaveUserProfileToCacheAsync(UserProfile userProfile, CancellationToken cancellationToken)
    {
        Configuration.UserRole = userProfile?.Role;
        await _usersRepository.SetUserProfileAsync(userProfile, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Blank tokens are skipped. Any failure is reported to event tracking instead of being thrown
    /// to the caller.
    /// </summary>
    public async Task UpdateDeviceTokenAsync(string deviceToken, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(deviceToken))
        {
            return;
        }
        try
        {
            var userId = await GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            await _usersApi.UpdateDeviceTokenAsync(userId, deviceToken, cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            await _eventTrackingManager.ErrorAsync(ex);
        }
    }

    /// <summary>
    /// Only formats the number and adapts the API response. No cache or Configuration state is
    /// touched.
    /// </summary>
    public async Task<RegistrationStatusResponse> GetPhoneNumberRegistrationStatusAsync(string phoneNumber, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        var dto = await _usersApi.GetPhoneNumberRegistrationStatusAsync(phoneNumber, cancellationToken).ConfigureAwait(false);
        return new RegistrationStatusResponseAdapter().Adapt(dto);
    }

    /// <summary>
    /// Using the cache needs both Globals.IsCardBalanceCacheEnabled and the remote flag, and the
    /// remote flag is only queried when the global flag is on. Example: with forceRefresh true and
    /// both flags on, the cached balance is cleared, the cache read is skipped, the API is called
    /// and the new value is stored. With the global flag off, the balance is cleared and fetched,
    /// but nothing is stored.
    /// </summary>
    public async Task<CardBalanceDetails> GetCardBalanceDetailsAsync(bool forceRefresh, CancellationToken cancellationToken)
    {
        bool isCardBalanceCacheEnabledInRemoteConfiguration = false;
        if (Globals.IsCardBalanceCacheEnabled)
        {
            string enableCacheKeyName = FirebaseRemoteConfiguration.GetKey("enable_cache_balance");
            isCardBalanceCacheEnabledInRemoteConfiguration = await _remoteConfigurationService.GetBooleanAsync(enableCacheKeyName);
        }
        if (forceRefresh || !Globals.IsCardBalanceCacheEnabled || !isCardBalanceCacheEnabledInRemoteConfiguration)
        {
            // Clearing here means no stale balance is left behind whenever this call will not use
            // the cache.
            await _usersRepository.UpdateCardBalanceAsync(null).ConfigureAwait(false);
        }
        CardBalanceDetails cardBalanceDetails = null;
        if (!forceRefresh && Globals.IsCardBalanceCacheEnabled && isCardBalanceCacheEnabledInRemoteConfiguration)
        {
            cardBalanceDetails = await _usersRepository.GetCardBalanceAsync().ConfigureAwait(false);
        }
        // Also goes to the API when the cache is usable but holds no balance.
        if (forceRefresh || cardBalanceDetails is null || !Globals.IsCardBalanceCacheEnabled || !isCardBalanceCacheEnabledInRemoteConfiguration)
        {
            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            var dto = await _usersApi.GetCardBalanceDetailsAsync(userId, cancellationToken).ConfigureAwait(false);
            cardBalanceDetails = new CardBalanceDetailsAdapter().Adapt(dto);
            if (Globals.IsCardBalanceCacheEnabled && isCardBalanceCacheEnabledInRemoteConfiguration)
            {
                await _usersRepository.UpdateCardBalanceAsync(cardBalanceDetails).ConfigureAwait(false);
            }
        }
        return cardBalanceDetails;
    }

    public async Task PromptAtmCardAsync(CancellationToken cancellationToken)
    {
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        await _usersApi.PromptAtmCardAsync(userId, cancellationToken);
    }

    /// <summary>
    /// Card number and CVV go straight to the API with the cached user id; nothing is cached.
    /// </summary>
    public async Task<CardPin> GetCardPinAsync(string cardNumber, string cvv, CancellationToken cancellationToken)
    {
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        var dto = await _usersApi.GetCardPinAsync(userId, cardNumber, cvv, cancellationToken).ConfigureAwait(false);
        return new CardPinAdapter().Adapt(dto);
    }

    public async Task<string> GenerateReferralCodeAsync(CancellationToken cancellationToken)
    {
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        return await _usersApi.GenerateReferralCodeAsync(userId, cancellationToken).ConfigureAwait(false);
    }

    public async Task BlockCardAsync(CancellationToken cancellationToken)
    {
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        await _usersApi.BlockCardAsync(userId, cancellationToken).ConfigureAwait(false);
        // A forced refresh after blocking reloads the balance, so a cached value reflects the new
        // card state; the returned details are discarded.
        await GetCardBalanceDetailsAsync(true, cancellationToken).ConfigureAwait(false);
    }

    public async Task<IReadOnlyList<CardTransaction>> GetCardTransactionsAsync(int page, CancellationToken cancellationToken)
    {
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        var dto = await _usersApi.GetCardTransactionsAsync(userId, page, cancellationToken).ConfigureAwait(false);
        return new CardTransactionAdapter().Adapt(dto);
    }

    /// <summary>
    /// Follows the same two-flag rule as the balance. Here the cache is replaced only after an API
    /// fetch of page 1, and an empty cached list also triggers a fetch.
    /// </summary>
    public async Task<IReadOnlyList<CardTransaction>> GetLatestCardTransactionsAsync(bool forceRefresh, CancellationToken cancellationToken)
    {
        bool isCardTransactionsCacheEnabledInRemoteConfiguration = false;
        if (Globals.IsCardTransactionsCacheEnabled)
        {
            string enableCacheKeyName = FirebaseRemoteConfiguration.GetKey("enable_cache_card_transactions");
            isCardTransactionsCacheEnabledInRemoteConfiguration = await _remoteConfigurationService.GetBooleanAsync(enableCacheKeyName);
        }
        IReadOnlyList<CardTransaction> transactions = null;
        if (!forceRefresh && Globals.IsCardTransactionsCacheEnabled && isCardTransactionsCacheEnabledInRemoteConfiguration)
        {
            var cachedTransactions = await _cacheService.GetAllAsync<CardTransactionCache>().ConfigureAwait(false);
            transactions = new CardTransactionCacheAdapter(_jsonSerializer).Adapt(cachedTransactions);
        }
        if (forceRefresh || transactions is null || transactions.Count == 0 || !Globals.IsCardTransactionsCacheEnabled || !isCardTransactionsCacheEnabledInRemoteConfiguration)
        {
            transactions = await GetCardTransactionsAsync(page: 1, cancellationToken).ConfigureAwait(false);
            if (Globals.IsCardTransactionsCacheEnabled && isCardTransactionsCacheEnabledInRemoteConfiguration)
            {
                // Old rows are deleted before the insert so the cache holds only the latest page
                // 1.
                await _cacheService.DeleteAllAsync<CardTransactionCache>().ConfigureAwait(false);
                await _cacheService.InsertAsync(new CardTransactionCacheAdapter(_jsonSerializer).Adapt(transactions)).ConfigureAwait(false);
            }
        }
        // Take with 1 keeps at most the first transaction. A list of 20, from the cache or the
        // API, becomes a one-item list, and an empty list stays empty.
        return EnumerableHelpers.ToList(EnumerableHelpers.Take(transactions, 1));
    }

    public async Task UnblockCardAsync(CancellationToken cancellationToken)
    {
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        await _usersApi.UnblockCardAsync(userId, cancellationToken).ConfigureAwait(false);
        // Same forced balance refresh as after blocking.
        await GetCardBalanceDetailsAsync(true, cancellationToken).ConfigureAwait(false);
    }
    public async Task<string> VerifyCardDetailsAsync(string cardNumber, string cvv, string pin, CancellationToken cancellationToken)
    {
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        return await _usersApi.VerifyCardDetailsAsync(userId, cardNumber, cvv, pin, cancellationToken).ConfigureAwait(false);
    }

    public async Task RevokeTokenAsync(CancellationToken cancellationToken)
    {
        await _usersApi.RevokeTokenAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Any exception from adapting or sending is discarded, so callers never learn whether the
    /// update happened.
    /// </summary>
    public async Task UpdateUserDeviceInfoAsync(UpdateUserDeviceInfoRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var dto = new UpdateUserDeviceInfoRequestAdapter().Adapt(request);
            await _usersApi.UpdateUserDeviceInformationAsync(dto, cancellationToken).ConfigureAwait(false);
        }
        catch (Exception) { }
    }

    public async Task UpdateUserRoleConfigurationAsync(string userRole, CancellationToken cancellationToken)
    {
        // The current items are cleared first, so readers see null until loading finishes, and it
        // stays null if a later step throws.
        Globals.UserRoles.BottomNavigationItems = null;
        await _remoteConfigurationService.FetchAsync();
        string enableNolBottomNavigationKeyName = FirebaseRemoteConfiguration.GetKey("enable_nol_bottom_nav");
        // The enable_nol_bottom_nav flag chooses which of the two role configuration keys is read.
        string userRolesConfigurationKeyName = await _remoteConfigurationService.GetBooleanAsync(enableNolBottomNavigationKeyName)
            ? FirebaseRemoteConfiguration.GetKey(UserRolesConfiguration.RemoteConfigurationKeyNol)
            : FirebaseRemoteConfiguration.GetKey(UserRolesConfiguration.RemoteConfigurationKey);
        string userRolesConfigurationJson = await _remoteConfigurationService.GetStringAsync(userRolesConfigurationKeyName);
        var userRolesConfiguration = _jsonSerializer.Deserialize<UserRolesConfiguration>(userRolesConfigurationJson);
        List<MainMenuItem> bottomNavigationItems = null;
        if (userRolesConfiguration?.Roles != null)
        {
            // Roles are matched ignoring case, and the first match wins when several share a name.
            var userRoleConfiguration = userRolesConfiguration
                .Roles
                .FirstOrDefault(role => StringsHelpers.EqualsCI(role.Role, userRole));
            if (userRoleConfiguration?.BottomNavigation != null)
            {
                bottomNavigationItems = EnumerableHelpers.ToList(userRoleConfiguration?.BottomNavigation);
                // Items are copied and ordered by Index, so indexes 2, 0, 1 are stored as 0, 1, 2.
                // With no matching role or no items, Globals ends with null.
                bottomNavigationItems?.Sort((x, y) => x.Index.CompareTo(y.Index));
            }
        }
        Globals.UserRoles.BottomNavigationItems = bottomNavigationItems;
    }

    #endregion
}
