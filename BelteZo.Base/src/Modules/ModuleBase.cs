/*
 * Base for modules whose Register call runs service registrations before view-model registrations;
 * both hooks do nothing unless overridden.
 */
using BelteZo.Base.Bootstrap;

namespace BelteZo.Base.Modules
{
    public abstract class ModuleBase : IModule
    {
        public virtual void Register(IContainer container)
        {
            RegisterServices(container);
            RegisterViewModels(container);
        }

        public virtual void RegisterServices(IContainer container)
        {
        }

        public virtual void RegisterViewModels(IContainer container)
        {
        }
    }
}
