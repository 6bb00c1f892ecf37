/*
 * Registers the core app's feature modules and services with a dependency container. GetModules
 * hands back one fresh instance of each feature module, from sign-up and money transfer to EWA and
 * QuavoZo. Bootstrap initializes the API layer on the container before it runs the base bootstrap
 * step. RegisterServices binds infrastructure, then repositories, then feature services. Every
 * binding in this class goes through RegisterSingleton, and the class holds no fields, so all
 * state lives in the container passed in.
 */
using BelteZo.Api;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Essentials;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Modules;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Token;
using BelteZo.Core.ErrorManagement;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.AppUnblock;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Core.Modules.ChangePassword;
using BelteZo.Core.Modules.Dashboard;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Core.Modules.PinReveal;
using BelteZo.Core.Modules.Profile;
using BelteZo.Core.Modules.ReferralProgram;
using BelteZo.Core.Modules.Start;
using BelteZo.Core.Modules.Subscriptions;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Core.Modules.SpendPolicies;
using BelteZo.Core.Modules.Transactions;
using System.Collections.Generic;
using BelteZo.Repository.Cache;
using BelteZo.Repository.Users;
using BelteZo.Core.Services;
using BelteZo.Core.Services.Users;
using BelteZo.Repository.Token;
using BelteZo.Core.Services.OTP;
using BelteZo.Core.Services.SignUp;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Modules.BiometricLogin;
using BelteZo.Core.Services.Token;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.Identification;
using BelteZo.Core.Modules.InAppRating;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Core.Services.ILOE;
using BelteZo.Core.Modules.NOL;
using BelteZo.Api.Api.SalaryAdvance;
using BelteZo.Core.Modules.Donations;
using BelteZo.Core.Services.Donations;
using BelteZo.Core.Modules.CardRenewal;
using BelteZo.Core.Services.CardRenewal;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Core.Modules.EWA;
using BelteZo.Api.Api.EWA;
using BelteZo.Core.Services.Verification;
using BelteZo.Core.Modules.BNPL;
using BelteZo.Core.Services.SpendPolicies;
using BelteZo.Repository.MultiLanguage;
using BelteZo.Core.Services.MultiLanguage;
using BelteZo.Core.Modules.HR.LeaveManagement;
using BelteZo.Core.Modules.HR.Payslips;
using BelteZo.Core.Services.HR;
using BelteZo.Core.Services.BNPL;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Core.Services.Lookup;
using BelteZo.Core.Services.MiddleNav;
using BelteZo.Core.Services.Carousel;
using BelteZo.Core.Services.Statement;
using BelteZo.Core.Services.UserDeviceService;
using BelteZo.Core.Services.Ui;

namespace BelteZo.Core.Bootstrap
{
    public class CoreModuleBootstrapper : ModuleBootstrapperBase
    {
        /// <summary>
        /// Builds a new list on every call, so callers never share module instances between calls.
        /// There are 33 entries, with StartModule first and QuavoZoModule last. A new feature
        /// module is added by appending an instance here, and list position is the only order this
        /// method expresses.
        /// </summary>
        public override IEnumerable<IModule> GetModules()
        {
            return new List<IModule>
            {
                new StartModule(),
                new SignUpModule(),
                new ForgotPasswordModule(),
                new ChangePasswordModule(),
                new ChangeMobileNumberModule(),
                new UpdateEmiratesIdModule(),
                new MoneyTransferModule(),
                new DashboardModule(),
                new ManageSubscriptionsModule(),
                new MobileRechargeModule(),
                new ProfileModule(),
                new TransactionsModule(),
                new ForgotMobileNumberModule(),
                new ResetPasswordModule(),
                new PinRevealModule(),
                new RevealPinUpdateEmiratesIdModule(),
                new AppUnblockModule(),
                new ReferralProgramModule(),
                new DirectTransferModule(),
                new SalaryAdvanceModule(),
                new SpendPoliciesModule(),
                new BillPaymentsModule(),
                new LeaveRequestsModule(),
                new PayslipsModule(),
                new BiometricLoginModule(),
                new BNPLModule(),
                new InAppRatingModule(),
                new ILOEModule(),
                new EWAModule(),
                new NolRechargeModule(),
                new DonationsModule(),
                new CardRenewalModule(),
                new QuavoZoModule()
            };
        }

        /// <summary>
        /// The ApiBootstrapper is created on the same container and initialized before
        /// base.Bootstrap, so whatever the base step does with the container happens after API
        /// setup; swapping these two lines would reverse that.
        /// </summary>
        public override void Bootstrap(IContainer container)
        {
            new ApiBootstrapper(container).Initialize();
            base.Bootstrap(container);
        }

        /// <summary>
        /// The order is fixed: common infrastructure, then repositories, then feature services.
        /// Each RegisterSingleton call pairs an interface that consumers resolve with the concrete
        /// class the container builds for it.
        /// </summary>
        public override void RegisterServices(IContainer container)
        {
            // Adds the error handler, connectivity service and App Insights logger before anything
            // else in this method.
            RegisterCommonServices(container);

            // The cache, users, token and translations repositories are grouped in their own
            // helper, apart from the feature services.
            RegisterRepositories(container);

            // Each line below binds one feature service interface to its implementation. To swap
            // an implementation, change only the second type argument, so code that resolves the
            // interface needs no change.
            container.RegisterSingleton<IUsersService, UsersService>();
            container.RegisterSingleton<IOtpService, OtpService>();
            container.RegisterSingleton<ISignUpService, SignUpService>();
            container.RegisterSingleton<ISubscriptionsService, SubscriptionsService>();
            container.RegisterSingleton<IMobileRechargeService, MobileRechargeService>();
            container.RegisterSingleton<IMoneyTransferService, MoneyTransferService>();
            container.RegisterSingleton<ISubscriptionsService, SubscriptionsService>();
            container.RegisterSingleton<ITokenManager, TokenManager>();
            container.RegisterSingleton<ILoginService, LoginService>();
            container.RegisterSingleton<IIdentificationService, IdentificationService>();
            // ISalaryAdvanceService comes from the BelteZo.Api.Api.SalaryAdvance namespace, not
            // Core.Services, which is why that Api namespace is imported above.
            container.RegisterSingleton<ISalaryAdvanceService, SalaryAdvanceService>();
            container.RegisterSingleton<IOnlinePurchaseLimitsService, OnlinePurchaseLimitsService>();
            container.RegisterSingleton<IBillPaymentsService, BillPaymentsService>();
            container.RegisterSingleton<ILocalizationService, LocalizationService>();
            container.RegisterSingleton<IHRService, HRService>();
            container.RegisterSingleton<IBNPLService, BNPLService>();
            container.RegisterSingleton<IDeepLinkingService, DeepLinkingService>();
            container.RegisterSingleton<ILookupService, LookupService>();
            container.RegisterSingleton<IInAppRatingService, InAppRatingService>();
            container.RegisterSingleton<IILOEService, ILOEService>();
            container.RegisterSingleton<IQuickActionsService, QuickActionsService>();
            container.RegisterSingleton<ICarouselService, CarouselService>();
            container.RegisterSingleton<IBottomNavigationService, BottomNavigationService>();
            container.RegisterSingleton<IStatementService, StatementService>();
            // IEWAService is likewise declared under BelteZo.Api.Api.EWA rather than under
            // Core.Services.
            container.RegisterSingleton<IEWAService, EWAService>();
            container.RegisterSingleton<IUserDeviceService, UserDeviceService>();
            container.RegisterSingleton<IVerificationService, VerificationService>();
            container.RegisterSingleton<IDonationsService, DonationsService>();
            container.RegisterSingleton<IExpiringCardRenewalService, ExpiringCardRenewalService>();
            container.RegisterSingleton<IUiService, UiService>();
            // This interface is implemented by QuavoZoService.
            container.RegisterSingleton<IQuavoZoService, QuavoZoService>();
        }

        /// <summary>
        /// Static helper with no state. The AppInsightsLogger binding matters beyond this class
        /// because that constructor replaces the global Serilog logger, which happens whenever the
        /// container builds that instance.
        /// </summary>
        private static void RegisterCommonServices(IContainer container)
        {
            container.RegisterSingleton<IErrorHandler, ErrorHandler>();
            container.RegisterSingleton<IConnectivityService, ConnectivityService>();
            container.RegisterSingleton<IAppInsightsLogger, AppInsightsLogger>();
        }

        /// <summary>
        /// Static helper that binds the four repository-layer interfaces, the cache service among
        /// them, to their implementations.
        /// </summary>
        private static void RegisterRepositories(IContainer container)
        {
            container.RegisterSingleton<ICacheService, CacheService>();
            container.RegisterSingleton<IUsersRepository, UsersRepository>();
            container.RegisterSingleton<ITokenRepository, TokenRepository>();
            container.RegisterSingleton<ITranslationsRepository, TranslationsRepository>();
        }
    }
}
