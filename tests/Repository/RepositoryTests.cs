/*
 * Tests CacheService, UsersRepository and TranslationsRepository on files in a per-process temp
 * folder, chosen through BELTEZO_DATA_DIR and restored in Dispose. Each test gets a fresh
 * SecureStorage and CacheService over an emptied secure_storage.json, a remote configuration whose
 * enable_cache flag the test switches, and an ErrorLog that collects tracked exceptions. The cache
 * tests call StartCacheAsync first, then show the cache resetting itself when the stored settings
 * name another app version or another user.
 */
using BelteZo.Base.Essentials;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Repository.Cache;
using BelteZo.Repository.CacheManagement;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Repository.MultiLanguage;
using BelteZo.Repository.Users;
using Environments = BelteZo.Base.Services.Helpers.Environments;

namespace BelteZo.Tests.Repository
{
    public class RepositoryTests : IDisposable
    {
        /// <summary>
        /// One folder per test run: CacheService fixes its database path on first use.
        /// </summary>
        private static readonly string DataDirectory = CreateDataDirectory();

        /// <summary>
        /// Kept per instance so Dispose can put back whatever value the variable had before this
        /// test.
        /// </summary>
        private readonly string _previousDataDirectory = Environment.GetEnvironmentVariable("BELTEZO_DATA_DIR");
        private readonly RemoteConfiguration _remoteConfiguration = new RemoteConfiguration();
        private readonly ErrorLog _errors = new ErrorLog();
        private readonly JsonSerializer _jsonSerializer = new JsonSerializer();
        private readonly SecureStorage _secureStorage;
        private readonly CacheService _cache;

        public RepositoryTests()
        {
            // The folder is set and the storage file deleted before SecureStorage and CacheService
            // are built, so each test starts with no stored user, settings or cache version.
            Environment.SetEnvironmentVariable("BELTEZO_DATA_DIR", DataDirectory);
            File.Delete(Path.Combine(DataDirectory, "secure_storage.json"));
            _secureStorage = new SecureStorage(_jsonSerializer, _errors);
            // CacheService shares the test's SecureStorage, so a test can plant CacheSettings or
            // remove UserId there and see the cache react.
            _cache = new CacheService(_errors, _jsonSerializer, _secureStorage, _remoteConfiguration);
        }

        public void Dispose() => Environment.SetEnvironmentVariable("BELTEZO_DATA_DIR", _previousDataDirectory);

        [Fact]
        public async Task A_stored_list_comes_back_and_an_empty_list_clears_it()
        {
            await StartCacheAsync();

            await _cache.InsertAsync(new[] { new LanguageCache { Culture = "en", Name = "English" }, new LanguageCache { Culture = "ar", Name = "Arabic" } });

            Assert.Equal("Arabic", (await _cache.GetAsync<LanguageCache>(x => x.Culture == "ar")).Name);
            Assert.Equal(2, (await _cache.GetAllAsync<LanguageCache>()).Count);

            // An empty array still replaces the stored LanguageCache list, leaving none.
            await _cache.InsertAsync(new LanguageCache[0]);

            Assert.Empty(await _cache.GetAllAsync<LanguageCache>());
            // Every exception passed to ErrorAsync lands in _errors, so empty means nothing failed
            // silently.
            Assert.Empty(_errors.Errors);
        }

        [Fact]
        public async Task Another_app_version_wipes_the_cache()
        {
            await StartCacheAsync();
            Assert.Equal(1, await _cache.InsertAsync(new LanguageCache { Culture = "en" }));

            // What an older version of the app left behind.
            await _secureStorage.SetAsync("CacheSettings", new CacheSettings { Version = "0.9.0.1", Environment = Environments.Current });

            // The first read after the settings change returns null, as after a reset, and the
            // next read sees an emptied table.
            Assert.Null(await _cache.GetAllAsync<LanguageCache>());
            Assert.Empty(await _cache.GetAllAsync<LanguageCache>());
        }

        [Fact]
        public async Task The_next_user_after_sign_out_does_not_see_the_previous_users_data()
        {
            var users = new UsersRepository(_secureStorage, _jsonSerializer);
            await users.SetUserProfileAsync(new UserProfile { Id = "user-a", PhoneNumber = "0501234567" }, CancellationToken.None);
            await StartCacheAsync();
            await _cache.InsertAsync(new LanguageCache { Culture = "en" });

            // Sign-out removes the user id (LoginService.LogoutAsync); another user signs in.
            await _secureStorage.RemoveAsync("UserId");
            // With no UserId stored, a profile with a different Id is taken as a new user.
            await users.SetUserProfileAsync(new UserProfile { Id = "user-b", PhoneNumber = "0507654321" }, CancellationToken.None);

            // Null then empty, the same pattern as a version change: the cache was reset for
            // user-b.
            Assert.Null(await _cache.GetAllAsync<LanguageCache>());
            Assert.Empty(await _cache.GetAllAsync<LanguageCache>());
        }

        [Fact]
        public async Task With_the_remote_flag_off_nothing_is_cached()
        {
            // IsCacheEnabled is still false here, so the enable_cache lookup answers false.
            await _cache.InitializeAsync();

            // While caching is off, InsertAsync reports 0 rows and reads give null.
            Assert.Equal(0, await _cache.InsertAsync(new LanguageCache { Culture = "en" }));
            Assert.Null(await _cache.GetAllAsync<LanguageCache>());
        }

        [Fact]
        public async Task A_saved_translation_file_loads_back_as_key_value_pairs()
        {
            var repository = new TranslationsRepository();

            // Each data element's name becomes a key and its value element the text, so "Hello"
            // maps to "Marhaba".
            await repository.SaveTranslationToCacheAsync("ar", "<root><data name=\"Hello\"><value>Marhaba</value></data></root>", TranslationFileTypes.Strings, CancellationToken.None);

            var loaded = await repository.LoadTranslationFromCacheAsync("ar", TranslationFileTypes.Strings, CancellationToken.None);
            Assert.Equal("Marhaba", loaded["Hello"]);
        }

        /// <summary>
        /// Turns the cache on and resets it; the first use after a reset only records the user,
        /// version and environment, and reads nothing.
        /// </summary>
        private async Task StartCacheAsync()
        {
            _remoteConfiguration.IsCacheEnabled = true;
            await _cache.InitializeAsync();
            Assert.Null(await _cache.GetAllAsync<LanguageCache>());
        }

        private static string CreateDataDirectory()
        {
            // The process id in the name keeps separate test processes from sharing a folder.
            var directory = Path.Combine(Path.GetTempPath(), $"beltezo-tests-repository-{Environment.ProcessId}");
            // Registered once during static initialization; the folder and everything written in
            // it are removed when the test process exits.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(directory, recursive: true);
            return Directory.CreateDirectory(directory).FullName;
        }

        private class RemoteConfiguration : IRemoteConfigurationService
        {
            public bool IsCacheEnabled { get; set; }

            public Task FetchAsync() => Task.CompletedTask;

            public Task<string> GetStringAsync(string key) => Task.FromResult<string>(null);

            /// <summary>
            /// Only the enable_cache key reads the switchable flag; any other key returns the
            /// caller's default.
            /// </summary>
            public Task<bool> GetBooleanAsync(string key, bool @default = false) => Task.FromResult(key == "enable_cache" ? IsCacheEnabled : @default);
        }

        private class ErrorLog : IEventTrackingManager
        {
            /// <summary>
            /// Filled only by ErrorAsync(Exception); Log and the string overload record nothing.
            /// </summary>
            public List<Exception> Errors { get; } = new List<Exception>();

            public void Log(string @event, IDictionary<string, string> optionalParams = null)
            {
            }

            public Task ErrorAsync(Exception ex, IDictionary<string, string> optionalParams = null)
            {
                Errors.Add(ex);
                return Task.CompletedTask;
            }

            public Task ErrorAsync(string message, IDictionary<string, string> optionalParams = null) => Task.CompletedTask;

            public Task UpdateUserProfileAsync(IDictionary<string, string> profileData) => Task.CompletedTask;

            public Task UpdateUserProfileAsync(string key, string value) => Task.CompletedTask;

            public void OnUserLogin(UserProfile userProfile)
            {
            }
        }
    }
}
