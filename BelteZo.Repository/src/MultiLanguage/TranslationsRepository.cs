/*
 * Stores translation XML as files in the app data directory, one per language code and file type,
 * and reads a file back into a dictionary of names to values. One SemaphoreSlim per instance lets
 * only one save or load run at a time, so a load never reads a file that a save on the same
 * instance is part-way through writing. Errors from file access or parsing reach the caller after
 * the semaphore is released.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using BelteZo.Base.Services.Helpers;
using BelteZo.Localization;
using Xamarin.Essentials;

namespace BelteZo.Repository.MultiLanguage
{
    public class TranslationsRepository : ITranslationsRepository
    {
        #region Fields

        /// <summary>
        /// Initial and maximum count 1 make it a mutual-exclusion lock. As an instance field, it
        /// orders calls only within the same repository instance.
        /// </summary>
        private readonly SemaphoreSlim _fileSemaphore = new SemaphoreSlim(1, 1);

        #endregion

        #region Public Methods

        /// <summary>
        /// Saves the translation to cache asynchronous.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <param name="xml">The XML.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task SaveTranslationToCacheAsync(string languageCode, string xml, TranslationFileTypes translationFileType, CancellationToken cancellationToken)
        {
            // Null, empty or whitespace XML returns early, so any file already cached for that
            // language and type stays as it is.
            if (string.IsNullOrWhiteSpace(value: xml))
            {
                return;
            }

            try
            {
                await _fileSemaphore.WaitAsync().ConfigureAwait(false);
                // The file is overwritten in full. The cancellation token applies to the write
                // only, not to waiting for the semaphore.
                await File.WriteAllTextAsync(path: GetFilePath(languageCode: languageCode, translationFileType: translationFileType), contents: xml, cancellationToken: cancellationToken).ConfigureAwait(false);
            }
            catch
            {
                // IO failures and cancellation reach the caller; the finally still releases the
                // semaphore.
                throw;
            }
            finally
            {
                _fileSemaphore.Release();
            }
        }

        /// <summary>
        /// Loads the translation from cache asynchronous.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <param name="translationFileType"></param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task<Dictionary<string, string>> LoadTranslationFromCacheAsync(string languageCode, TranslationFileTypes translationFileType, CancellationToken cancellationToken)
        {
            // Stays null when the file holds no value element under a data element with a
            // non-blank name, so callers get null rather than an empty dictionary.
            Dictionary<string, string> result = null;

            try
            {
                await _fileSemaphore.WaitAsync().ConfigureAwait(false);

                // XmlReader opens the file by path; a missing or malformed file throws, and the
                // exception is rethrown below.
                using (var reader = XmlReader.Create(inputUri: GetFilePath(languageCode: languageCode, translationFileType: translationFileType)))
                {
                    // Carries the name of the latest data element forward to the value element
                    // that follows it.
                    var currentKey = string.Empty;

                    while (reader.Read())
                    {
                        // Text, whitespace, comments and end tags are skipped; only start elements
                        // can set a key or a value.
                        if (reader.NodeType != XmlNodeType.Element)
                        {
                            continue;
                        }

                        if (reader.Name.EqualsCI(value: "data"))
                        {
                            // GetAttribute gives null when the name attribute is absent, so the
                            // following values are skipped until another data element sets a key.
                            currentKey = reader.GetAttribute(name: "name");
                            continue;
                        }

                        if (reader.Name.EqualsCI(value: "value") && !string.IsNullOrWhiteSpace(value: currentKey))
                        {
                            if (result == null)
                            {
                                result = new Dictionary<string, string>();
                            }

                            // Example: <data name="title"><value>Hi</value></data> gives
                            // result["title"] = "Hi". A repeated name overwrites the earlier
                            // value, and any markup inside value is kept as text.
                            result[key: currentKey] = reader.ReadInnerXml();
                        }
                    }
                }
            }
            catch
            {
                // No dictionary is returned on failure; the exception goes to the caller.
                result = null;
                throw;
            }
            finally
            {
                _fileSemaphore.Release();
            }

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the file path.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <returns></returns>
        private string GetFilePath(string languageCode, TranslationFileTypes translationFileType)
        {
            // An enum value other than Strings or Errors leaves this empty, giving a name such as
            // "en..xml".
            string fileType = string.Empty;

            switch (translationFileType)
            {
                case TranslationFileTypes.Strings:
                    {
                        fileType = "strings";
                        break;
                    }

                case TranslationFileTypes.Errors:
                    {
                        fileType = "errors";
                        break;
                    }
            }

            // Example: language "ar" with Errors gives "ar.errors.xml" in the app data
            // directory.
            return Path.Combine(path1: FileSystem.AppDataDirectory, path2: $"{languageCode}.{fileType}.xml");
        }

        #endregion
    }
}
