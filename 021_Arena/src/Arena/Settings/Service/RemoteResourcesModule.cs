/*
 * Builds the remote resource download stack in Autofac. The download settings and queue settings
 * are container-wide singletons. The manager, queue, downloader, storage and providers live once
 * per "Authenticated" scope. A thread object passed into the constructor is registered by name and
 * injected into every component that takes a ThreadWithContext. Consumers resolving
 * IRemoteResourceManager get RemoteResourceManagerAODecorator, which wraps the plain
 * RemoteResourceManager reached only through the name "RemoteResourceManager". Storage and
 * directories are matched by name, so each name must resolve for construction to succeed.
 */
using Autofac;
using Autofac.Core;
using DynamicConfig;
using RemoteResources;
using SYDENOR.Common;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Common.Model;
using System;
using Core.Storage;
using Core.Settings;
using BRITEVEX.RemoteResourcesExtensions;

namespace BRITEVEX.Arena.CompositionModules
{
    public class RemoteResourcesModule : IModuleBootstrapper
    {
        /// <summary>
        /// Supplied by whoever builds the module. It is registered as an external instance, so the
        /// container never disposes it.
        /// </summary>
        private readonly ThreadWithContext _remoteResourcesThreadWithContext;

        public RemoteResourcesModule(ThreadWithContext remoteResourcesThreadWithContext)
        {
            _remoteResourcesThreadWithContext = remoteResourcesThreadWithContext;
        }

        public void Register(ContainerBuilder builder)
        {
            // The lambda reads IDynamicConfig once, on first resolve, because the result is a
            // singleton; config changes after that have no effect. Timeout values are whole
            // seconds, so a config value of 30 gives TimeSpan 00:00:30. The size check policy is
            // fixed to StrictCheck and does not come from config.
            builder.Register(c =>
                {
                    var cfg = c.Resolve<IDynamicConfig>();

                    return new DownloadWorkerSettings(
                        timeOut: TimeSpan.FromSeconds(cfg.Get<int>("remote_resources:http_timeout")),
                        setReadTimeout: cfg.Get<bool>("remote_resources:set_read_timeout"),
                        readTimeout: TimeSpan.FromSeconds(cfg.Get<int>("remote_resources:read_timeout")),
                        chunkedDownload: cfg.Get<bool>("remote_resources:chunked_download"),
                        forceCancelReadOnTokenCancel: cfg.Get<bool>("remote_resources:force_cancel_read_on_token_cancel"),
                        checkResourceTypeVersion: ResourceSizeCheckPolicy.StrictCheck);
                })
                .SingleInstance();

            builder.RegisterType<RemoteResourceDownloadQueueSettings>().AsSelf().SingleInstance();
            builder.RegisterType<RemoteResourceDownloaderSettings>().AsSelf().SingleInstance();
            builder.RegisterType<RemoteResourceManagerSettings>().AsSelf().SingleInstance();

            // Each resolve creates a separate worker, so concurrent downloads don't share one
            // instance.
            builder.RegisterType<DownloadWorker>()
                .InstancePerDependency();

            ConfigureRemoteResources(builder);
        }

        private void ConfigureRemoteResources(ContainerBuilder builder)
        {
            // The name "RemoteResourceManagerSync" is the key the ResolvedParameter lambdas below
            // look up, so the decorator and the download queue both receive this same object.
            builder.RegisterInstance(_remoteResourcesThreadWithContext)
                .Named<ThreadWithContext>("RemoteResourceManagerSync")
                .SingleInstance()
                .ExternallyOwned();

            // The first parameter matches any constructor parameter typed ThreadWithContext. The
            // second injects the undecorated manager by name, which prevents the decorator from
            // resolving itself as its own inner manager.
            builder.RegisterType<RemoteResourceManagerAODecorator<int, RemoteResource>>()
                .WithParameter(new ResolvedParameter(
                    (pi, ctx) => pi.ParameterType == typeof(ThreadWithContext),
                    (pi, ctx) => ctx.ResolveNamed<ThreadWithContext>("RemoteResourceManagerSync")))
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceManager<int, RemoteResource>>("RemoteResourceManager"))
                .As<IRemoteResourceManager<int, RemoteResource>>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // Registered only under a name, so plain IRemoteResourceManager requests never reach
            // it directly. ExternallyOwned keeps the scope from disposing it when the
            // "Authenticated" scope ends.
            builder.RegisterType<RemoteResourceManager<int, RemoteResource>>()
                .AsSelf()
                .Named<IRemoteResourceManager<int, RemoteResource>>("RemoteResourceManager")
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteResourceStorage"))
                .InstancePerMatchingLifetimeScope("Authenticated")
                .ExternallyOwned();

            // Receives the same named thread as the decorator.
            builder.RegisterType<RemoteResourceDownloadQueue<int, RemoteResource>>()
                .WithParameter(new ResolvedParameter(
                    (pi, ctx) => pi.ParameterType == typeof(ThreadWithContext),
                    (pi, ctx) => ctx.ResolveNamed<ThreadWithContext>("RemoteResourceManagerSync")))
                .InstancePerMatchingLifetimeScope("Authenticated")
                .ExternallyOwned();

            builder.RegisterType<ProgressReporter<int>>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<RemoteResourceDownloader<int, RemoteResource>>()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteResourceStorage"))
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<RemoteResourceManagerStrategy>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // The flag is read once, while the container is being built, so only one provider type
            // is ever registered per container.
            if (RemoteResourcesMode.IsExperimental)
            {
                builder.RegisterType<RemoteResourceProviderExperimental>()
                    .AsSelf()
                    .As<IRemoteResourceProvider<int, RemoteResource>>()
                    .InstancePerMatchingLifetimeScope("Authenticated");
            }
            else
            {
                builder.RegisterType<RemoteResourceProvider>()
                    .AsSelf()
                    .As<IRemoteResourceProvider<int, RemoteResource>>()
                    .InstancePerMatchingLifetimeScope("Authenticated");
            }

            // Asks for the generic storage interface by name. Because RemoteResourceStorage
            // registers both interfaces under one registration, the initializer, manager,
            // downloader and updater in one scope share a single storage instance.
            builder.RegisterType<RemoteResourceBundleInitializer>()
                .AsSelf()
                .As<IRemoteResourceBundleInitializer<int, RemoteResource>>()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage<ResourceFileDescription>>("RemoteResourceStorage"))
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<RemoteResourceBundleUpdater>()
                .As<IRemoteResourceBundleUpdater<int, RemoteResource>>()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteResourceStorage"))
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<RemoteResourceBundleRepository<int, RemoteResource>>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // Both named services come from this one registration, so in a given "Authenticated"
            // scope they resolve to the same object.
            builder.RegisterType<RemoteResourceStorage>()
                .Named<IRemoteResourceStorage>("RemoteResourceStorage")
                .Named<IRemoteResourceStorage<ResourceFileDescription>>("RemoteResourceStorage")
                .WithParameter(ResolvedParameter.ForNamed<IDirectory>("RemoteResourcesDirectory"))
                .InstancePerMatchingLifetimeScope("Authenticated");

            // The IKeyValueStorage parameter is built on demand with the directory named
            // "RemoteResourcesSettingsDirectory", which keeps settings separate from the
            // "RemoteResourcesDirectory" used for resource files.
            builder.RegisterType<RemoteResourceSettings>()
                .As<IRemoteResourceSettings<int, RemoteResource>>()
                .WithParameter(new ResolvedParameter(
                    (pi, ctx) => pi.ParameterType == typeof(IKeyValueStorage),
                    (pi, ctx) => ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof(IDirectory), ctx.ResolveNamed<IDirectory>("RemoteResourcesSettingsDirectory")))))
                .InstancePerMatchingLifetimeScope("Authenticated");

            // Uses the same resource directory as the storage, so it checks the files the storage
            // writes.
            builder.RegisterType<RemoteResourceVerifier>()
                .As<IRemoteResourceVerifier>()
                .WithParameter(ResolvedParameter.ForNamed<IDirectory>("RemoteResourcesDirectory"))
                .InstancePerMatchingLifetimeScope("Authenticated");

            // Has no per-session dependencies here, so one comparer serves the whole container.
            builder.RegisterType<VersionComparer>()
                .As<IVersionComparer<RemoteResource>>()
                .SingleInstance();

            builder.RegisterType<GameDownloadProgressReporter>()
                .InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
