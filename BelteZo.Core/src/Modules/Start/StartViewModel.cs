/*
 * Chooses the first screen after launch from the saved language. StartAsync first resets the
 * shared market navigation parameters, then reads the IsLanguageSelected flag and, when it is set,
 * the AppLanguage JSON from secure storage. A language with a non-blank culture starts a
 * background translation download, sets the current culture and opens IntroductivePage as the
 * navigation root; otherwise SelectLanguage becomes the root.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.MultiLanguage;
using BelteZo.Core.Services.MultiLanguage;
using BelteZo.Models;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.Start
{
    public class StartViewModel : ViewModelBase
    {
        #region Attributes
        private readonly ISecureStorage _secureStorage;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly ILocalizationService _localizationService;
        #endregion

        #region Properties
        public override string NavigationKey
        {
            get
            {
                return "Start";
            }
        }
        #endregion

        #region Constructors
        public StartViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer,
            ILocalizationService localizationService) : base(taskManagerFactory, navigationService)
        {
            _secureStorage = secureStorage;
            _jsonSerializer = jsonSerializer;
            _localizationService = localizationService;
        }
        #endregion

        #region ViewModelBase Implementation
        protected async override Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // Runs before any storage read, so every launch starts with a fresh market order state
            // whichever page follows.
            ClearMarketNavigationServiceParameters();
            Language language = null;

            // Get language if is already selected
            bool isLanguageSelected;
            // A missing or unparsable value leaves isLanguageSelected false, because bool.TryParse
            // returns false for null or for text other than true or false.
            bool.TryParse(await _secureStorage
                .GetAsync("IsLanguageSelected")
                .ConfigureAwait(false), out isLanguageSelected);
            if (isLanguageSelected)
            {
                // Any failure while reading or deserializing the stored language falls back to
                // null, so corrupt data routes to language selection instead of stopping start.
                try
                {
                    var appLanguage = await _secureStorage
                        .GetAsync("AppLanguage")
                        .ConfigureAwait(false);
                    language = _jsonSerializer.Deserialize<Language>(appLanguage);
                }
                catch
                {
                    language = null;
                }
            }

            // A stored Language whose Culture is empty or whitespace takes the else branch even
            // when the flag was true.
            if (!string.IsNullOrWhiteSpace(language?.Culture))
            {
                try
                {
                    // The download is handed off without being awaited, so navigation goes ahead
                    // while translations load.
                    TaskUtilities.FireAndForgetSafeAsync(_localizationService
                       .DownloadTranslationsAsync(language.Culture,
                       CancellationToken.None), null);
                }
                catch (Exception ex)
                {
                    await EventTracker?.ErrorAsync(ex);
                }
                LocalizationHelpers.CurrentCulture = language.Culture;
                // Writes the flag back as true, so the next launch takes this branch again as long
                // as AppLanguage stays readable.
                await _secureStorage.SetAsync("IsLanguageSelected", true);
                await NavigateToAsync("IntroductivePage",
                    NavigationLink.Root);
            }
            else
            {
                await NavigateToAsync("SelectLanguage",
                    NavigationLink.Root);
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Sets IsNewMarketOrder back to true and every order and product reference to null.
        /// </summary>
        private void ClearMarketNavigationServiceParameters() {
            NavigationServiceParameters.Market.IsNewMarketOrder = true;
            NavigationServiceParameters.Market.MarketOrder = null;
            NavigationServiceParameters.Market.MarketOrderNoDeliveryAddress = null;
            NavigationServiceParameters.Market.MarketProducts = null;
            NavigationServiceParameters.Market.SelectedMarketProduct = null;
        }
        #endregion
    }
}
