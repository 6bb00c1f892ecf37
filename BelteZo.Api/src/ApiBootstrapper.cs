/*
 * Wires the API layer into the dependency container: the shared HTTP client first, then one
 * singleton registration for each service interface, so every consumer of an interface gets the
 * same instance. Initialize has to run before any of these interfaces is resolved. Service clients
 * such as MoneyTransferApi and MobileRechargeApi take IApiClient in their constructors, so they
 * cannot be built unless IApiClient is registered too.
 */
using BelteZo.Api.Api.BillPayments;
using BelteZo.Api.Api.CardRenewal;
using BelteZo.Api.Api.Donations;
using BelteZo.Api.Api.EWA;
using BelteZo.Api.Api.HR;
using BelteZo.Api.Api.ILOE;
using BelteZo.Api.Api.Identification;
using BelteZo.Api.Api.InAppRating;
using BelteZo.Api.Api.Lookup;
using BelteZo.Api.Api.MiddleNav;
using BelteZo.Api.Api.MobileRecharge;
using BelteZo.Api.Api.MoneyTransfer;
using BelteZo.Api.Api.MultiLanguage;
using BelteZo.Api.Api.OTP;
using BelteZo.Api.Api.QuavoZo;
using BelteZo.Api.Api.SalaryAdvance;
using BelteZo.Api.Api.SignUp;
using BelteZo.Api.Api.SpendPolicies;
using BelteZo.Api.Api.Statement;
using BelteZo.Api.Api.Subscriptions;
using BelteZo.Api.Api.Token;
using BelteZo.Api.Api.UI;
using BelteZo.Api.Api.UserDevice;
using BelteZo.Api.Api.Users;
using BelteZo.Api.Api.Verification;
using BelteZo.Api.BNPL;
using BelteZo.Api.Client;
using BelteZo.Base.Bootstrap;

namespace BelteZo.Api
{
    /// <summary>
    /// Registers the HTTP client and one singleton per service client.
    /// </summary>
    public class ApiBootstrapper
    {
        /// <summary>
        /// Container supplied by the caller; Initialize only registers types in it and resolves
        /// nothing.
        /// </summary>
        private readonly IContainer _container;

        public ApiBootstrapper(IContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // The single IApiClient instance is shared by every service client that takes it in
            // its constructor, such as MoneyTransferApi and MobileRechargeApi.
            _container.RegisterSingleton<IApiClient, ApiClient>();

            // Each line maps one interface to its implementation; a new service client needs its
            // own line here, or its interface has no registration from this method.
            _container.RegisterSingleton<ITokenApi, TokenApi>();
            _container.RegisterSingleton<ILoginApi, LoginApi>();
            _container.RegisterSingleton<IUsersApi, UsersApi>();
            _container.RegisterSingleton<ISignUpApi, SignUpApi>();
            _container.RegisterSingleton<IOtpApi, OtpApi>();
            _container.RegisterSingleton<IIdentificationApi, IdentificationApi>();
            _container.RegisterSingleton<IVerificationApi, VerificationApi>();
            _container.RegisterSingleton<IUserDeviceApi, UserDeviceApi>();
            _container.RegisterSingleton<ILookupApi, LookupApi>();
            _container.RegisterSingleton<ILanguagesApi, LanguagesApi>();
            _container.RegisterSingleton<IUiApi, UiApi>();
            _container.RegisterSingleton<IQuickActionsApi, QuickActionsApi>();
            _container.RegisterSingleton<IStatementApi, StatementApi>();
            _container.RegisterSingleton<ISubscriptionsApi, SubscriptionsApi>();
            _container.RegisterSingleton<IMoneyTransferApi, MoneyTransferApi>();
            _container.RegisterSingleton<IMobileRechargeApi, MobileRechargeApi>();
            _container.RegisterSingleton<IBillPaymentsApi, BillPaymentsApi>();
            _container.RegisterSingleton<ISalaryAdvanceApi, SalaryAdvanceApi>();
            _container.RegisterSingleton<IEWAApi, EWAApi>();
            _container.RegisterSingleton<IOnlinePurchaseLimitsApi, OnlinePurchaseLimitsApi>();
            _container.RegisterSingleton<IHRApi, HRApi>();
            _container.RegisterSingleton<IBNPLApi, BNPLApi>();
            _container.RegisterSingleton<IInAppRatingApi, InAppRatingApi>();
            _container.RegisterSingleton<IILOEApi, ILOEApi>();
            _container.RegisterSingleton<IDonationsApi, DonationsApi>();
            _container.RegisterSingleton<IExpiringCardRenewalApi, ExpiringCardRenewalApi>();
            _container.RegisterSingleton<IQuavoZoApi, QuavoZoApi>();
        }
    }
}
