/*
 * Walks the user through two documents on one screen: the key facts statement first, then the
 * terms and conditions. The current document is a private page type, and PageUrl is a string built
 * from that type and the stored app language. Continue on the key facts page switches to the
 * terms. Continue on the terms starts navigation to SalaryAdvanceAmount. Back on the terms returns
 * to the key facts page, and back from the key facts page uses the base behaviour. Each acceptance
 * logs a monitoring event.
 */
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.MultiLanguage;
using BelteZo.Models.SalaryAdvance;
using System.Threading;
using System.Threading.Tasks;
using static Serilog.Log;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceTermsAndConditionViewModel : ViewModelBase
    {
        #region Service DI
        private readonly ISecureStorage _secureStorage;
        private readonly INavigationService _navigationService;
        #endregion
        #region Public Properties
        private string _pageUrl;

        protected override string GetTitle() => LocalizationHelpers.GetString("SalaryAdvance_SalaryAdvance");

        #endregion

        #region Nvaigation  
        public override string NavigationKey => "SalaryAdvanceTermsAndConditions";

        /// <summary>
        /// Continue is always enabled, so the only gate is the page step itself.
        /// </summary>
        public override bool CanContinue => true;
        #endregion
        public string PageUrl
        {
            get => _pageUrl;
            private set => Set(ref _pageUrl, value);
        }
        public Language AppLanguage { get; set; }

        /// <summary>
        /// This field is the only state for the two-step flow. It starts on the key facts page and
        /// is changed only by the back and continue commands.
        /// </summary>
        private SalaryAdvanceTermsAndConditionPageType _pageType = SalaryAdvanceTermsAndConditionPageType.KFS;
        #region Constructor
        public SalaryAdvanceTermsAndConditionViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            ISecureStorage secureStorage
            ) : base(taskManagerFactory, navigationService)
        {
            _secureStorage = secureStorage;
            _navigationService = navigationService;
        }
        #endregion

        #region Lifecycle
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // The language is read before the first URL is built so the culture suffix applies
            // from the start.
            AppLanguage = await _secureStorage.GetAsync<Language>("AppLanguage").ConfigureAwait(false);
            PageUrl = GetHtmlFileName();
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// The result is "URL:", then the document key, then "-" and the culture. KFS with culture
        /// "ar" gives "URL:KeyFactsAndStatements:SalaryAdvance-ar". A missing language or blank
        /// culture falls back to "-en".
        /// </summary>
        public string GetHtmlFileName()
        {
            
            var fileName = $"URL:";
           if(_pageType.Equals(SalaryAdvanceTermsAndConditionPageType.KFS))
            {
                fileName += "KeyFactsAndStatements:SalaryAdvance";
            }
            else
            {
                fileName += "TermsAndConditions:SalaryAdvance";
            }

            fileName = fileName + "-" + (string.IsNullOrWhiteSpace(AppLanguage?.Culture) ? "en" : AppLanguage?.Culture);

            return fileName;
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // On the terms page, back steps to the key facts page within this screen instead of
            // leaving it.
            if (_pageType.Equals(SalaryAdvanceTermsAndConditionPageType.TermsAndCondition))
            {
                _pageType = SalaryAdvanceTermsAndConditionPageType.KFS;
                PageUrl = GetHtmlFileName();
            }
            else
            {
                base.ExecuteGoBackCommandAsync();
            }

            return Task.CompletedTask;
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // The first continue counts as accepting the key facts. It moves to the terms and
            // stays on this screen.
            if (_pageType.Equals(SalaryAdvanceTermsAndConditionPageType.KFS))
            {
                _pageType = SalaryAdvanceTermsAndConditionPageType.TermsAndCondition;
                PageUrl = GetHtmlFileName();
                MonitoringHelpers.LogEvent("SA_KFS_Accept", null);
                return Task.CompletedTask;
            }
            else
            {
                MonitoringHelpers.LogEvent("SA_TC_Accept", null);
                // Navigation starts from the current key and is not awaited, so the method returns
                // at once. A null navigation service skips it.
                _navigationService?.NavigateToAsync(
                    NavigationServiceParameters.CurrentNavigationKey,
                    "SalaryAdvanceAmount",
                    NavigationLink.Simple).FireAndForgetSafeAsync();
            }
            return Task.CompletedTask;
        }
        #endregion
    }
}
