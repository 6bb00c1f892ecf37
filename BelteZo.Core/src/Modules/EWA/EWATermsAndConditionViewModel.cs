/*
 * Holds the key of the EWA terms-and-conditions page that matches the app language. StartAsync
 * reads the stored Language from secure storage and then builds PageUrl from its culture. Continue
 * is always allowed on this screen.
 */
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models.MultiLanguage;

namespace BelteZo.Core.Modules.EWA;

public class EWATermsAndConditionViewModel : BelteZo.Base.ViewModels.ViewModelBase
{
    private readonly ISecureStorage _secureStorage;
    private readonly INavigationService _navigationService;

    protected override string GetTitle() => Localization.LocalizationHelpers.GetString("EWA");

    public override string NavigationKey => "EWATermsAndConditions";

    private string _pageUrl;
    public string PageUrl
    {
        get => _pageUrl;
        private set => Set(ref _pageUrl, value);
    }

    public Language AppLanguage { get; set; }

   

    public override bool CanContinue => true;

    

    public EWATermsAndConditionViewModel(
        ITaskManagerFactory taskManagerFactory,
        INavigationService navigationService,
        ISecureStorage secureStorage) : base(taskManagerFactory, navigationService)
    {
        _secureStorage = secureStorage;
        _navigationService = navigationService;
    }

    protected async override Task StartAsync(CancellationToken cancellationToken)
    {
        await base.StartAsync(cancellationToken);

        // ConfigureAwait(false) lets the rest of StartAsync, including the PageUrl assignment, run
        // without returning to the captured context.
        AppLanguage = await  _secureStorage.GetAsync<Language>("AppLanguage").ConfigureAwait(false);

        PageUrl = GetHtmlFileName();
    }


    /// <summary>
    /// Falls back to "en" when no language is stored or its culture is blank. For example, culture
    /// "ar" gives "URL:TermsAndConditions:EWA-ar".
    /// </summary>
    public string GetHtmlFileName() => $"URL:TermsAndConditions:EWA{"-"}{(string.IsNullOrWhiteSpace(AppLanguage?.Culture) ? "en" : AppLanguage?.Culture)}";
    
}
