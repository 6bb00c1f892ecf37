/*
 * Supplies the Android side of dependency setup: it passes the container to the base bootstrapper,
 * names the core module bootstrapper, and maps each platform-facing interface in PlatformServices
 * to an Android implementation.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Api;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Bootstrap;
using BelteZo.Core.Services.Biometrics;
using BelteZo.Droid.ErrorManagement;
using BelteZo.Droid.Monitoring;
using BelteZo.Droid.ViewServices;
using BelteZo.Droid.ViewServices.Biometrics;

namespace BelteZo.Droid.Bootstrap
{
    public class AndroidBootstrapper: BootstrapperBase
	{
		/// <summary>
		/// The core module bootstrapper registers the API, the services and every feature module's
		/// view models.
		/// </summary>
		public override IModuleBootstrapper[] ModuleBootstrappers { get; } = { new CoreModuleBootstrapper() };

		/// <summary>
		/// The container is only passed on to the base class, and PlatformServices registers
		/// through the inherited Container property.
		/// </summary>
		public AndroidBootstrapper(IContainer container): base(container)
		{
		}

		/// <summary>
		/// Each platform implementation is registered as a singleton, so one instance is shared
		/// across the app.
		/// </summary>
		protected override void PlatformServices()
		{
            // The two event trackers are registered under separate interfaces, so each can be
            // resolved on its own.
            Container.RegisterSingleton<IEvvaDorEventTracker, AndroidEvvaDorEventTracker>();
            Container.RegisterSingleton<IFirebaseEventTracker, AndroidFirebaseEventTracker>();
            Container.RegisterSingleton<IDialogService, AndroidDialogService>();
            Container.RegisterSingleton<IPermissionsService, PermissionsService>();
            // HTTP message handlers come from an Android-specific factory.
            Container.RegisterSingleton<IHttpMessageHandlerFactory, AndroidHttpMessageHandlerFactory>();
            Container.RegisterSingleton<IPlatformService, AndroidPlatformService>();
            Container.RegisterSingleton<IRemoteConfigurationService, AndroidRemoteConfigurationService>();
            Container.RegisterSingleton<IUpdateManager, AndroidUpdateManager>();
            // Navigation and biometrics are registered the same way as the services above.
            Container.RegisterSingleton<INavigationService, AndroidNavigationService>();
            Container.RegisterSingleton<IBiometricsService, BiometricsService>();
        }
	}
}
