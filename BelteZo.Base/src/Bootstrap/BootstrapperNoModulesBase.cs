/*
 * Registers shared services into a DryIoc container through a fixed sequence of overridable steps.
 * Initialize runs them in this order: serialization, essentials, platform services, API, services,
 * then view services. Each step is a virtual hook, so a derived bootstrapper can add
 * registrations, or replace the defaults by not calling base. PlatformServices and Api register
 * nothing unless overridden.
 */
using DryIoc;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Essentials;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;

namespace BelteZo.Base.Bootstrap
{
    public abstract class BootstrapperNoModulesBase
    {
        protected IContainer Container { get; }

        protected BootstrapperNoModulesBase(IContainer container)
        {
            Container = container;
        }

        public virtual void Initialize()
        {
            Serialization();
            Essentials();
            PlatformServices();
            Api();
            Services();
            ViewServices();
        }

        protected virtual void PlatformServices()
        {
        }

        protected virtual void Serialization()
        {
            Container.RegisterSingleton<IJsonSerializer, JsonSerializer>();
        }

        protected virtual void Api()
        {
        }

        protected virtual void Services()
        {
            Container.RegisterSingleton<ITaskManagerFactory, TaskManagerFactory>();
        }

        protected virtual void Essentials()
        {
            // SecureStorage is built from IJsonSerializer and IEventTrackingManager. The tracking
            // manager in turn needs two event trackers and an App Insights logger, and none of the
            // steps in this class register those.
            Container.RegisterSingleton<ISecureStorage, SecureStorage>();
            Container.RegisterSingleton<IEventTrackingManager, EventTrackingManager>();
        }

        protected virtual void ViewServices()
        {
            Container.RegisterSingleton<INavigationParametersService, NavigationParametersService>();
        }
    }
}
