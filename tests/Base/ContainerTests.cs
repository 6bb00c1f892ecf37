/*
 * Checks Container registration and lifetimes. A later singleton registration overrides an earlier
 * one, while the IfNeeded form adds nothing once one exists. Singletons are shared between the
 * root and scopes, scoped and transient disposables are disposed with their scope, and
 * per-parameter key rules pick keyed services. The nested types are small fixtures for these
 * cases.
 */
using BelteZo.Base.Bootstrap;

namespace BelteZo.Tests.Base
{
    public class ContainerTests
    {
        public interface IStore
        {
        }

        public class LocalStore : IStore
        {
        }

        public class RemoteStore : IStore
        {
        }

        public class StoreUser
        {
            public StoreUser(IStore store)
            {
                Store = store;
            }

            public IStore Store { get; }
        }

        /// <summary>
        /// Records Dispose so a test can see whether the container disposed an instance.
        /// </summary>
        public class ScreenState : IDisposable
        {
            public bool IsDisposed { get; private set; }

            public void Dispose() => IsDisposed = true;
        }

        [Fact]
        public void A_later_registration_replaces_and_an_IfNeeded_one_keeps_the_first()
        {
            var container = new Container();

            container.RegisterSingleton<IStore, LocalStore>();
            container.RegisterSingleton<IStore, RemoteStore>();
            // A registration for IStore already exists here, so this call must leave RemoteStore
            // in place.
            container.RegisterSingletonIfNeeded<IStore, LocalStore>();

            Assert.IsType<RemoteStore>(container.Resolve<IStore>());
        }

        [Fact]
        public void A_singleton_is_shared_while_a_scoped_service_lives_once_per_scope()
        {
            var container = new Container();
            container.RegisterSingleton<IStore, LocalStore>();
            container.RegisterScope<ScreenState>();

            var first = container.BeginScope();
            var second = container.BeginScope();
            var state = first.Resolve<ScreenState>();

            Assert.Same(state, first.Resolve<ScreenState>());
            Assert.NotSame(state, second.Resolve<ScreenState>());
            Assert.Same(container.Resolve<IStore>(), second.Resolve<IStore>());

            first.Dispose();
            Assert.True(state.IsDisposed);
            // Resolving a scoped service from the root container, outside any scope, must throw.
            Assert.ThrowsAny<Exception>(() => container.Resolve<ScreenState>());
        }

        [Fact]
        public void A_disposable_transient_is_disposed_with_the_scope_that_made_it()
        {
            var container = new Container();
            container.RegisterTransient<ScreenState>();

            var scope = container.BeginScope();
            var state = scope.Resolve<ScreenState>();
            // Each Resolve makes a new instance, yet the scope still tracks it and disposes it.
            Assert.NotSame(state, scope.Resolve<ScreenState>());

            scope.Dispose();
            Assert.True(state.IsDisposed);
        }

        [Fact]
        public void A_keyed_parameter_rule_injects_the_service_registered_under_that_key()
        {
            var container = new Container();
            container.RegisterSingleton<IStore, RemoteStore>();
            container.RegisterSingleton<IStore, LocalStore>("local");
            // When building the "keyed" StoreUser, its IStore parameter is filled from the service
            // registered under "local".
            container.RegisterTransient<StoreUser>("keyed", new[] { (typeof(IStore), (object)"local") });
            container.RegisterTransient<StoreUser>();

            Assert.IsType<LocalStore>(container.Resolve<StoreUser>("keyed").Store);
            Assert.IsType<RemoteStore>(container.Resolve<StoreUser>().Store);
            // The same instance shows the rule injects the keyed singleton rather than
            // constructing a new LocalStore.
            Assert.Same(container.Resolve<IStore>("local"), container.Resolve<StoreUser>("keyed").Store);
        }
    }
}
