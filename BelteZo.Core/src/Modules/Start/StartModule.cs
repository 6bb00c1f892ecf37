/*
 * Registers with the container the view models reached while the app starts: launch, intro and
 * country selection, dashboard, contact, language selection, account deletion, login, deep
 * linking, video helpers and the QuavoZo onboarding screens, with one RegisterScope call per type.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Core.Modules.ContactUs;
using BelteZo.Core.Modules.DeviceBinding;
using BelteZo.Core.Modules.MainMenu;
using BelteZo.Core.Modules.MultiLanguage;
using BelteZo.Core.Services.MultiLanguage;
using BelteZo.Core.Modules.QuavoZo;

namespace BelteZo.Core.Modules.Start
{
    /// <summary>
    /// Start-flow module; its only task is registering the launch, login, language, account and
    /// QuavoZo view models with the container.
    /// </summary>
    public class StartModule : ModuleBase
    {
        #region ModuleBase Implementation
        /// <summary>
        /// Takes the container passed to the module and adds one registration per view model type;
        /// it resolves nothing itself and returns nothing.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<StartViewModel>();
            container.RegisterScope<IntroductivePageViewModel>();
            container.RegisterScope<CountrySelectionViewModel>();
            container.RegisterScope<DashboardViewModel>();
            container.RegisterScope<ContactUsViewModel>();
            container.RegisterScope<SelectLanguageViewModel>();
            container.RegisterScope<DeleteAccountViewModel>();
            container.RegisterScope<LoginViewModel>();
            container.RegisterScope<DeepLinkingViewModel>();
            container.RegisterScope<LoginVideoViewModel>();
            container.RegisterScope<DeviceBindingVideoHelperViewModel>();
            // The QuavoZo view models from here to the end come from the
            // BelteZo.Core.Modules.QuavoZo namespace imported above.
            container.RegisterScope<ValuePropsQuavoZoViewModel>();
            container.RegisterScope<QuavoZoCongratulationViewModel>();
            container.RegisterScope<OnBoardingVideoHelperQuavoZoViewModel>();
            container.RegisterScope<QuavoZoUnsubscribeViewModel>();
            container.RegisterScope<CountryPickerQuavoZoViewModel>();
        }
        #endregion
    }
}
