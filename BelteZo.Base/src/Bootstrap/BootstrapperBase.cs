/*
 * Extends the module-less bootstrapper so that, once the base registrations are done, each module
 * bootstrapper it exposes registers its own services into the same container.
 */
using DryIoc;
using BelteZo.Base.Essentials;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;

namespace BelteZo.Base.Bootstrap
{
    public abstract class BootstrapperBase : BootstrapperNoModulesBase
    {
        public abstract IModuleBootstrapper[] ModuleBootstrappers { get; }

        protected BootstrapperBase(IContainer container) : base(container)
        {
        }

        public override void Initialize()
        {
            // Base registrations run first, so each module bootstrapper receives a container that
            // already holds the serializer, storage, tracking and navigation services.
            base.Initialize();

            if (ModuleBootstrappers is not null)
            {
                // A null array and null entries are skipped, and entries run in array order.
                foreach (var moduleBootstrapper in ModuleBootstrappers)
                    moduleBootstrapper?.Bootstrap(Container);
            }
        }
    }
}
