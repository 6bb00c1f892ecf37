/*
 * Keeps a local SQLite cache of per-type tables in one shared database file, and each public
 * operation first passes a validity check. EnsureCacheVersionAsync runs at the start of every
 * call. It returns false while the remote flag leaves caching off. Otherwise it compares the saved
 * CacheSettings (user id, full app version, environment) with the current values; on a mismatch it
 * deletes the database file, writes fresh settings and skips that call. A valid call creates the
 * table for T if needed and runs the SQLite work through a Polly retry. On a failure it logs an
 * error event and drops that table. Every instance shares one lazily opened static connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Repository.CacheManagement;
using Polly;
using SQLite;
using Xamarin.Essentials;
using VersionTracking = BelteZo.Base.Services.Essentials.VersionTracking;

namespace BelteZo.Repository.Cache
{
    public class CacheService : ICacheService
    {
        #region Fields
        private readonly ISecureStorage _secureStorage;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly IEventTrackingManager _eventTrackingManager;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        /// <summary>
        /// Assigned only in InitializeAsync. Until that method has run it is false, so every
        /// operation returns null or 0 without opening the database.
        /// </summary>
        private bool _isCacheEnabled;

        #endregion

        #region Statics

        /// <summary>
        /// Built once per process from the app data directory and the "Database" entry of
        /// CacheConfigurationManager. It is shared by every instance and is used both to open the
        /// connection and to delete the file on reset.
        /// </summary>
        private static readonly string _databasePath = Path.Combine(path1: FileSystem.AppDataDirectory, path2: CacheConfigurationManager.Settings["Database"]);

        /// <summary>
        /// Declared after _databasePath, so static initialisation sets the path first. The
        /// connection itself opens only on the first read of DatabaseConnection, and every instance
        /// then shares that one connection.
        /// </summary>
        private static readonly Lazy<SQLiteAsyncConnection> _databaseConnectionHolder = GetDatabaseConnectionHolder();

#pragma warning disable CC0031 // Check for null before calling a delegate

        /// <summary>
        /// Gets the database connection.
        /// </summary>
        /// <value>
        /// The database connection.
        /// </value>
        private static SQLiteAsyncConnection DatabaseConnection => _databaseConnectionHolder.Value;

#pragma warning restore CC0031 // Check for null before calling a delegate

        #endregion Statics

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CacheService"/> class.
        /// </summary>
        /// <param name="secureStorage">The secure storage.</param>
        /// <param name="jsonSerializer">The json serializer.</param>
        public CacheService(IEventTrackingManager eventTrackingManager, IJsonSerializer jsonSerializer, ISecureStorage secureStorage, IRemoteConfigurationService remoteConfigurationService)
        {
            _jsonSerializer = jsonSerializer;
            _eventTrackingManager = eventTrackingManager;
            _secureStorage = secureStorage;
            _remoteConfigurationService = remoteConfigurationService;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <returns></returns>
        public async Task InitializeAsync()
        {
            // The flag is read only after the fetch completes, so the fetched values are the ones
            // used.
            await _remoteConfigurationService.FetchAsync();

            var remoteCacheEnableKey = FirebaseRemoteConfiguration.GetKey("enable_cache", true);
            // Reassigned on every call, including the reset path in EnsureCacheVersionAsync, so a
            // remote change can switch caching off between operations.
            _isCacheEnabled = await _remoteConfigurationService.GetBooleanAsync(remoteCacheEnableKey, false);

            // With the saved settings removed, the next EnsureCacheSettingsAsync finds none and
            // returns false. That sends the operation through the reset path, which writes fresh
            // settings.
            await _secureStorage.RemoveAsync(key: "CacheSettings").ConfigureAwait(continueOnCapturedContext: false);

            // Close and delete are tried separately, so a failed close is logged and the delete is
            // still attempted. With no file there is nothing to reset.
            if (File.Exists(path: _databasePath))
            {
                try
                {
                    // Reading DatabaseConnection opens the lazy connection if no operation has
                    // done so yet; it is then closed before the file is removed.
                    await DatabaseConnection?.CloseAsync();
                }
                catch (Exception ex)
                {
                    var parameters = new Dictionary<string, string>
                    {
                        ["error_type"] = @"cache",
                        ["method"] = "close-database",
                        ["db_path"] = _databasePath,
                    };

                    await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);
                }

                try
                {
                    File.Delete(path: _databasePath);
                }
                catch (Exception ex)
                {
                    var parameters = new Dictionary<string, string>
                    {
                        ["error_type"] = @"cache",
                        ["method"] = "delete-db-file",
                        ["db_path"] = _databasePath,
                    };

                    await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);
                }
            }
        }

        /// <summary>
        /// Gets the first of the specified type that matches the predicate.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="predicate">The predicate.</param>
        /// <returns></returns>
        public async Task<T> GetAsync<T>(Func<T, bool> predicate)
            where T : class, new()
        {
            // A null predicate gives null without touching the database.
            if (predicate == null)
            {
                return default;
            }

            // Every row is loaded and then filtered in memory. When GetAllAsync returns null or no
            // row matches, First (EnumerableHelpers) gives null.
            var data = await GetAllAsync<T>().ConfigureAwait(continueOnCapturedContext: false);

            return data.First(predicate: predicate);
        }

        /// <summary>
        /// Gets all data of specified type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>List of data.</returns>
        public async Task<IReadOnlyList<T>> GetAllAsync<T>()
            where T : class, new()
        {
            // False when caching is off, when the saved settings were just reset, or when the
            // check itself threw; in each case the method returns null.
            if (await EnsureCacheVersionAsync<T>().ConfigureAwait(continueOnCapturedContext: false))
            {
                try
                {
                    // CreateTableAsync logs its own failures and still returns the shared
                    // connection, so the query below is attempted even after a table-creation
                    // failure.
                    var databaseConnection = await CreateTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);

                    // ToListAsync reads every row of T. Only SQLiteException is retried, up to 3
                    // more tries after the first; any other exception, or the last
                    // SQLiteException, reaches the catch.
                    return await AttemptAndRetryAsync(action: () => databaseConnection.Table<T>().ToListAsync(), numRetries: 3).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    var parameters = new Dictionary<string, string>
                    {
                        ["error_type"] = @"cache",
                        ["method"] = "get-all",
                        ["db_path"] = _databasePath,
                    };

                    await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);

                    // After an unrecoverable error every cached row of T is discarded with its
                    // table, and the method falls through to return null.
                    await DropTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);
                }
            }

            return null;
        }

        /// <summary>
        /// Inserts or replaces a record in the cache.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">Data to insert.</param>
        /// <returns>The number of records affected.</returns>
        public async Task<int> InsertAsync<T>(T data)
            where T : class, new()
        {
            // Same gate and recovery as GetAllAsync. The result is the row count from
            // InsertOrReplaceAsync, which replaces a row whose primary key matches data's. It is 0
            // when the gate is closed or the write failed.
            if (await EnsureCacheVersionAsync<T>().ConfigureAwait(continueOnCapturedContext: false))
            {
                try
                {
                    var databaseConnection = await CreateTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);

                    return await AttemptAndRetryAsync(action: () =>
                        databaseConnection.InsertOrReplaceAsync(obj: data),
                        numRetries: 3).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    var parameters = new Dictionary<string, string>
                    {
                        ["error_type"] = @"cache",
                        ["method"] = "insert-one",
                        ["db_path"] = _databasePath,
                    };

                    await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);

                    await DropTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);
                }
            }

            return 0;
        }

        /// <summary>
        /// Changes the row whose primary key matches data's and returns the count from UpdateAsync.
        /// Unlike InsertAsync it adds no missing row. It returns 0 when the gate is closed or the
        /// update failed after retries.
        /// </summary>
        public async Task<int> UpdateAsync<T>(T data)
            where T : class, new()
        {
            if (await EnsureCacheVersionAsync<T>().ConfigureAwait(continueOnCapturedContext: false))
            {
                try
                {
                    var databaseConnection = await CreateTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);

                    return await AttemptAndRetryAsync(action: () =>
                        databaseConnection.UpdateAsync(obj: data),
                        numRetries: 3).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    var parameters = new Dictionary<string, string>
                    {
                        ["error_type"] = @"cache",
                        ["method"] = "update",
                        ["db_path"] = _databasePath,
                    };

                    await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);

                    await DropTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);
                }
            }

            return 0;
        }
        /// <summary>
        /// Inserts or replaces each row of the new data; rows not in it remain, but empty data
        /// clears the table.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">New data to insert.</param>
        /// <returns></returns>
        public async Task InsertAsync<T>(IEnumerable<T> data)
            where T : class, new()
        {
            if (await EnsureCacheVersionAsync<T>().ConfigureAwait(continueOnCapturedContext: false))
            {
                try
                {
                    var databaseConnection = await CreateTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);

                    // Neither branch goes through AttemptAndRetryAsync, so a SQLiteException here
                    // is not retried; it goes straight to the catch, which drops the table.
                    if (!data.Any(predicate: null))
                    {
                        await databaseConnection.DeleteAllAsync<T>().ConfigureAwait(continueOnCapturedContext: false);
                    }
                    else
                    {
                        // All upserts run in one transaction, so a failure part-way leaves none of
                        // this call's rows written. A row whose primary key already exists is
                        // replaced.
                        await databaseConnection.RunInTransactionAsync(action: (conn) =>
                        {
                            foreach (var obj in data)
                            {
                                conn.InsertOrReplace(obj: obj);
                            }

                            conn.Commit();
                        }).ConfigureAwait(continueOnCapturedContext: false);
                    }
                }
                catch (Exception ex)
                {
                    var parameters = new Dictionary<string, string>
                    {
                        ["error_type"] = @"cache",
                        ["method"] = "insert-multiple",
                        ["db_path"] = _databasePath,
                    };

                    await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);

                    await DropTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);
                }
            }
        }

        /// <summary>
        /// Deletes an item from the cache.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id">Id of the record to delete.</param>
        /// <returns>The number of records deleted.</returns>
        public async Task<int> DeleteAsync<T>(string id)
            where T : class, new()
        {
            // Deletes by the primary key value id and returns the rows deleted. The result is 0
            // when no row has that key, when the gate is closed, or when the delete failed.
            if (await EnsureCacheVersionAsync<T>().ConfigureAwait(continueOnCapturedContext: false))
            {
                try
                {
                    var databaseConnection = await CreateTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);

                    return await AttemptAndRetryAsync(action: () =>
                        databaseConnection.DeleteAsync<T>(primaryKey: id),
                        numRetries: 3).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    var parameters = new Dictionary<string, string>
                    {
                        ["error_type"] = @"cache",
                        ["method"] = "delete-where-id",
                        ["db_path"] = _databasePath,
                    };

                    await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);

                    await DropTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);
                }
            }

            return 0;
        }

        /// <summary>
        /// Deletes all of the data of specified type from the cache.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>The number of records deleted.</returns>
        public async Task<int> DeleteAllAsync<T>()
            where T : class, new()
        {
            // Clears every row of T but keeps the table, unlike DropTableAsync on the failure
            // path, which removes the table itself.
            if (await EnsureCacheVersionAsync<T>().ConfigureAwait(continueOnCapturedContext: false))
            {
                try
                {
                    var databaseConnection = await CreateTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);

                    return await AttemptAndRetryAsync(action: () =>
                        databaseConnection.DeleteAllAsync<T>(),
                        numRetries: 3).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    var parameters = new Dictionary<string, string>
                    {
                        ["error_type"] = @"cache",
                        ["method"] = "delete-all",
                        ["db_path"] = _databasePath,
                    };

                    await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);

                    await DropTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);
                }
            }

            return 0;
        }

        #endregion Methods

        #region Helper Methods

        /// <summary>
        /// Retries only SQLiteException. With numRetries 3 the action runs up to four times,
        /// waiting 2^n ms before retry n, that is 2, 4 and 8 ms. After the last failure Polly
        /// rethrows that exception to the caller.
        /// </summary>
        private static Task<T> AttemptAndRetryAsync<T>(Func<Task<T>> action, int numRetries = 3)
        {
            var pollyRetryAttempt =
                Policy
                .Handle<SQLiteException>()
                .WaitAndRetryAsync(
                    retryCount: numRetries,
                    sleepDurationProvider: (attemptNumber) => TimeSpan.FromMilliseconds(Math.Pow(x: 2, y: attemptNumber)));

            return pollyRetryAttempt.ExecuteAsync(action: action);
        }

        /// <summary>
        /// Same policy as the generic overload, for actions that return no value.
        /// </summary>
        private static Task AttemptAndRetryAsync(Func<Task> action, int numRetries = 3)
        {
            var pollyRetryAttempt =
                Policy
                    .Handle<SQLiteException>()
                    .WaitAndRetryAsync(
                        retryCount: numRetries,
                        sleepDurationProvider: attemptNumber => TimeSpan.FromMilliseconds(Math.Pow(x: 2, y: attemptNumber)));

            return pollyRetryAttempt.ExecuteAsync(action: action);
        }

        /// <summary>
        /// Creates a table.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        private async ValueTask<SQLiteAsyncConnection> CreateTableAsync<T>()
            where T : class, new()
        {
            try
            {
                // Each mapping's TableName is compared with the CLR type name of T. When none
                // matches, write-ahead logging is switched on and the table for T is created with
                // CreateFlags.None.
                if (!DatabaseConnection.TableMappings.Any(predicate: x => x.TableName == typeof(T).Name))
                {
                    // WAL lets readers proceed while a write to the database file is in progress.
                    await DatabaseConnection.EnableWriteAheadLoggingAsync().ConfigureAwait(continueOnCapturedContext: false);

                    await DatabaseConnection.CreateTablesAsync(createFlags: CreateFlags.None, typeof(T)).ConfigureAwait(continueOnCapturedContext: false);
                }
            }
            catch (SQLiteException ex) when (ex.Message.ContainsCI(value: @"PRIMARY KEY"))
            {
                // A SQLiteException whose message contains "PRIMARY KEY" by ContainsCI is logged
                // and the table for T is dropped; any other exception is only logged.
                var parameters = new Dictionary<string, string>
                {
                    ["error_type"] = @"cache",
                    ["method"] = "create-table " + typeof(T).Name,
                    ["db_path"] = _databasePath,
                };

                await _eventTrackingManager.ErrorAsync(ex: ex, parameters).ConfigureAwait(continueOnCapturedContext: false);
                await DropTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                var parameters = new Dictionary<string, string>
                {
                    ["error_type"] = @"cache",
                    ["method"] = "create-table " + typeof(T).Name,
                    ["db_path"] = _databasePath,
                };

                await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);
            }

            // The shared connection is returned even after a failure above, so callers go on to
            // run their query on it.
            return DatabaseConnection;
        }

        /// <summary>
        /// Ensures the cache version.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        private async Task<bool> EnsureCacheVersionAsync<T>()
            where T : class, new()
        {
            // With caching off, every public operation returns null or 0 without reading storage
            // or the database.
            if (!_isCacheEnabled)
            {
                return false;
            }

            try
            {
                // Same "UserId" key that UsersRepository.SetUserProfileAsync writes, so a new
                // signed-in user makes the saved settings mismatch and resets the cache.
                var userId = await _secureStorage.GetAsync(key: "UserId").ConfigureAwait(continueOnCapturedContext: false);
                var isCacheValid = await EnsureCacheSettingsAsync(userId: userId).ConfigureAwait(continueOnCapturedContext: false);

                // On a mismatch the database is reset and the current settings are saved, but
                // isCacheValid stays false. This call is skipped and only the next one uses the
                // fresh database.
                if (!isCacheValid)
                {
                    await InitializeAsync().ConfigureAwait(continueOnCapturedContext: false);
                    await UpdateCacheSettingsAsync(userId: userId).ConfigureAwait(continueOnCapturedContext: false);
                }

                return isCacheValid;
            }
            catch
            {
                // Any exception, including one from the reset, is treated as invalid, so the
                // caller skips its operation.
                return false;
            }
        }

        private async Task DropTableAsync<T>()
            where T : class, new()
        {
            try
            {
                // Removes the table of T with all its rows. Failures are logged and not rethrown,
                // so the callers' catch blocks complete normally.
                await DatabaseConnection.DropTableAsync<T>().ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                var parameters = new Dictionary<string, string>
                {
                    ["error_type"] = @"cache",
                    ["method"] = "drop-table " + typeof(T).Name,
                    ["db_path"] = _databasePath,
                };

                await _eventTrackingManager.ErrorAsync(ex, parameters).ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        /// <summary>
        /// Ensures the cache settings.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        private async Task<bool> EnsureCacheSettingsAsync(string userId)
        {
            // A null result counts as invalid.
            var cacheSettings = await _secureStorage.GetAsync<CacheSettings>(key: "CacheSettings").ConfigureAwait(continueOnCapturedContext: false);

            if (cacheSettings == null)
            {
                return false;
            }

            // Each comparison is ordinal string equality. Example: same user and environment, but
            // an app update changed the full version, so the result is false and the cache is
            // reset.
            var isSameUser = cacheSettings.Id == userId;
            var isSameVersion = cacheSettings.Version == VersionTracking.GetCurrentVersionFull();
            var isSameEnv = cacheSettings.Environment == Environments.Current;

            // The non-short-circuit & evaluates all three comparisons; the result is true only
            // when every one matches.
            return isSameUser & isSameVersion & isSameEnv;
        }

        /// <summary>
        /// Updates the cache settings.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        private async Task UpdateCacheSettingsAsync(string userId)
        {
            // Captures the same three values EnsureCacheSettingsAsync compares, stored as JSON.
            // The next check passes until the user, app version or environment changes.
            var cacheSettings = new CacheSettings
            {
                Id = userId,
                Version = VersionTracking.GetCurrentVersionFull(),
                Environment = Environments.Current,
            };

            await _secureStorage.SetAsync(key: "CacheSettings", value: _jsonSerializer.Serialize(value: cacheSettings)).ConfigureAwait(continueOnCapturedContext: false);
        }

        private static Lazy<SQLiteAsyncConnection> GetDatabaseConnectionHolder()
        {
            var databaseFlags = SQLiteOpenFlags.Create // Create the database if it doesn't exist
                                | SQLiteOpenFlags.ReadWrite // Open the database to allow read and write
                                | SQLiteOpenFlags.FullMutex // Serialized threading mode
                                | SQLiteOpenFlags.SharedCache; // Shared cache between connections

            // storeDateTimeAsTicks stores DateTime columns, such as BNPLProductCache.DeliveryDate,
            // as tick counts. Lazy's default thread-safe mode creates the connection only once,
            // even under concurrent first access.
            return new Lazy<SQLiteAsyncConnection>(() => new SQLiteAsyncConnection(databasePath: _databasePath, storeDateTimeAsTicks: true, openFlags: databaseFlags));
        }
        #endregion
    }
}
