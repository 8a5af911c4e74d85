/*
 * Sets up the int-keyed RemoteResource pipeline, mostly one instance per authenticated lifetime
 * scope, so each logged-in session gets its own manager, storage, queue and downloader. Components
 * are linked through named registrations. A named storage feeds the manager, downloader,
 * initializer, updater and verifier, and a named manager sits inside a decorator that also
 * receives the caller's thread. The logger and version comparer are shared container-wide, and the
 * provider type is chosen once, when Load runs.
 */
using Autofac;
using SYDENOR.Common;
using BRITEVEX.Shared.Machines.Logic;
using RemoteResources;
using Autofac.Core;
using SYDENOR.Common.Env;
using SyncPclStorage;

namespace BRITEVEX.Arena.CompositionModules
{
    public class RemoteResourcesModule : Module
    {
        /// <summary>
        /// Supplied by the caller and registered as an externally owned instance, so the container
        /// never disposes it.
        /// </summary>
        private readonly ThreadWithContext _remoteResourcesThreadWithContext;

        public RemoteResourcesModule(ThreadWithContext remoteResourcesThreadWithContext)
        {
            _remoteResourcesThreadWithContext = remoteResourcesThreadWithContext;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<RemoteResourceLogger>().As<IRemoteResourceLogger>().SingleInstance();
            // No lifetime is set, so each resolution yields a new worker.
            builder.RegisterType<DownloadWorker>();

            ConfigureRemoteResources(builder);
        }

        private void ConfigureRemoteResources(ContainerBuilder builder)
        {
            // Named so it reaches only the decorator and download queue that ask for
            // "RemoteResourceManagerSync".
            builder.RegisterInstance(_remoteResourcesThreadWithContext).Named<ThreadWithContext>("RemoteResourceManagerSync").SingleInstance().ExternallyOwned();

            // Remote Resource Manager Access Object
            builder.RegisterType<RemoteResourceManagerAODecorator<int, RemoteResource>>()
                .As<IRemoteResourceManager<int, RemoteResource>>()
                .WithParameter(ResolvedParameter.ForNamed<ThreadWithContext>("RemoteResourceManagerSync"))
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceManager<int, RemoteResource>>("RemoteResourceManager"))
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);

            // Remote Resource Manager
            builder.RegisterType<RemoteResourceManager<int, RemoteResource>>().AsSelf()
                .Named<IRemoteResourceManager<int, RemoteResource>>("RemoteResourceManager")
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteResourceStorage"))
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated)
                .ExternallyOwned();

            // ExternallyOwned here and on the manager means ending the authenticated scope does
            // not dispose them; disposal, if any, is left to code outside the container.
            builder.RegisterType<RemoteResourceDownloadQueue<int, RemoteResource>>()
                .WithParameter(ResolvedParameter.ForNamed<ThreadWithContext>("RemoteResourceManagerSync"))
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated)
                .ExternallyOwned();

            builder.RegisterType<ProgressReporter<int>>()
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);

            // Gets the named storage, since this module registers IRemoteResourceStorage only
            // under a name.
            builder.RegisterType<RemoteResourceDownloader<int, RemoteResource>>()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteResourceStorage"))
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);

            // Checked while the container is built, not per resolution, so changing the mode
            // afterwards does not affect an already built container.
            if (RemoteResourcesMode.IsExperimental)
            {
                builder.RegisterType<RemoteResourceProviderExperimental>().AsSelf().As<IRemoteResourceProvider<int, RemoteResource>>().InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
            }
            else
            {
                builder.RegisterType<RemoteResourceProvider>().AsSelf().As<IRemoteResourceProvider<int, RemoteResource>>().InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
            }

            // The initializer and updater receive the same per-scope named storage that the
            // manager and downloader use.
            builder.RegisterType<RemoteResourceBundleInitializer>().As<IRemoteResourceBundleInitializer<int, RemoteResource>>()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteResourceStorage"))
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);

            builder.RegisterType<RemoteResourceBundleUpdater>().As<IRemoteResourceBundleUpdater<int, RemoteResource>>()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteResourceStorage"))
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);

            builder.RegisterType<RemoteResourceBundleRepository<int, RemoteResource>>()
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);

            // The directory is resolved by the name "RemoteResourcesDirectory", which must exist
            // in the container; one storage instance is shared by all consumers within an
            // authenticated scope.
            builder.RegisterType<RemoteResourceStorage>().Named<IRemoteResourceStorage>("RemoteResourceStorage")
                .WithParameter(ResolvedParameter.ForNamed<IDirectory>("RemoteResourcesDirectory"))
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);

            // The key-value storage is created for a separate settings directory, keeping settings
            // apart from the storage directory.
            builder.RegisterType<RemoteResourceSettings>()
                .As<IRemoteResourceSettings<int, RemoteResource>>()
                .WithParameter((pi, ctx) => pi.ParameterType == typeof(IKeyValueStorage), (pi, ctx) => ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof(IDirectory), ctx.ResolveNamed<IDirectory>("RemoteResourcesSettingsDirectory"))))
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);

            builder.RegisterType<RemoteResourceVerifier>().As<IRemoteResourceVerifier>()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteResourceStorage"))
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);

            // A single comparer is shared container-wide across every authenticated scope.
            builder.RegisterType<VersionComparer>().As<IVersionComparer<RemoteResource>>().SingleInstance();
        }
    }
}
