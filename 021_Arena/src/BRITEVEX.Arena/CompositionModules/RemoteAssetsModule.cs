/*
 * Registers the remote-assets pipeline with Autofac: provider, storage, verifier, bundle
 * initializer and updater, downloader, download queue, manager and their helpers, most as single
 * shared instances. Named registrations decide which concrete instance reaches which constructor
 * parameter, and most components are pointed at the directory named "RemoteAssetsDirectory". The
 * thread passed to the constructor is registered under a name and handed to the download queue and
 * to the manager decorator. Code asking for the unnamed manager interface receives the decorator,
 * which wraps the named inner manager.
 */
using Autofac;
using Autofac.Core;
using Core.Settings;
using Core.Storage;
using RemoteResources;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.RemoteResourcesExtensions.Assets.Cache;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;

namespace BRITEVEX.Arena.CompositionModules
{
	public class RemoteAssetsModule : IModuleBootstrapper
	{
		/// <summary>
		/// Given by the creator of the module and only registered as an instance here; the
		/// container does not own or dispose it.
		/// </summary>
		private readonly ThreadWithContext _remoteAssetsThreadWithContext;

		public RemoteAssetsModule(ThreadWithContext remoteAssetsThreadWithContext)
		{
			_remoteAssetsThreadWithContext = remoteAssetsThreadWithContext;
		}

		public void Register(ContainerBuilder builder)
		{
		    builder.RegisterType<RemoteAssetsEventAggregator>()
		        .AsSelf()
		        .SingleInstance();

			builder.RegisterType<ExtendedRemoteAssetsProvider>()
				.AsSelf()
				.SingleInstance()
				.Named<IRemoteResourceProvider<string, RemoteAssetsPackage>>("ExtendedRemoteAssetsProvider")
				.WithParameter(ResolvedParameter.ForNamed<IDirectory>("RemoteAssetsDirectory"))
				.WithParameter((pi, ctx) => pi.ParameterType == typeof(IKeyValueStorage), (pi, ctx) => ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof(IDirectory), ctx.ResolveNamed<IDirectory>("RemoteAssetsDirectory"))));

			builder.RegisterType<RemoteAssetsStorage>()
				.AsSelf()
				.SingleInstance()
				.Named<IRemoteResourceStorage>("RemoteAssetsStorage")
				.WithParameter(ResolvedParameter.ForNamed<IDirectory>("RemoteAssetsDirectory"));

			builder.RegisterType<RemoteAssetsContentInitializer>()
				.AsSelf()
				.SingleInstance()
				.WithParameter((pi, ctx) => pi.ParameterType == typeof(IDirectory), (pi, ctx) => ctx.ResolveNamed<IDirectory>("RemoteAssetsDirectory"));

			builder.RegisterType<RemoteAssetsSettings>()
				.AsSelf()
				.As<IRemoteResourceSettings<string, RemoteAssetsPackage>>()
				.SingleInstance()
				.WithParameter((pi, ctx) => pi.ParameterType == typeof(IKeyValueStorage), (pi, ctx) => ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof(IDirectory), ctx.ResolveNamed<IDirectory>("RemoteAssetsSettingsDirectory"))));

			// Registered only by name, not as itself, so it is reached only through the named
			// parameters given to the bundle initializer and the downloader.
			builder.RegisterType<RemoteAssetsPackageVerifier>()
				.SingleInstance()
				.Named<IRemoteResourceVerifier>("RemoteAssetsVerifier")
				.WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteAssetsStorage"))
				.WithParameter(ResolvedParameter.ForNamed<IDirectory>("RemoteAssetsDirectory"));

			builder.RegisterType<RemoteAssetsBundleInitializer>()
				.AsSelf()
				.As<IRemoteResourceBundleInitializer<string, RemoteAssetsPackage>>()
				.SingleInstance()
				.WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteAssetsStorage"))
				.WithParameter(ResolvedParameter.ForNamed<IRemoteResourceVerifier>("RemoteAssetsVerifier"));

			builder.RegisterType<RemoteAssetsBundleUpdater>()
				.AsSelf()
				.As<IRemoteResourceBundleUpdater<string, RemoteAssetsPackage>>()
				.SingleInstance()
				.WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteAssetsStorage"));

            // ExternallyOwned keeps disposal of the container from disposing this thread; the name
            // lets the queue and decorator registrations select it.
            builder.RegisterInstance(_remoteAssetsThreadWithContext)
	            .Named<ThreadWithContext>("RemoteAssetsManagerSync")
	            .SingleInstance()
	            .ExternallyOwned();

	        // Exposed only as its concrete generic type.
	        builder.RegisterType<ProgressReporter<string>>()
	            .SingleInstance();

	        builder.RegisterType<RemoteResourceDownloader<string, RemoteAssetsPackage>>()
	            .AsSelf()
	            .SingleInstance()
				.WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>("RemoteAssetsStorage"))
				.WithParameter(ResolvedParameter.ForNamed<IRemoteResourceVerifier>("RemoteAssetsVerifier"));

            builder.RegisterType<RemoteResourceBundleRepository<string, RemoteAssetsPackage>>()
                .AsSelf()
                .SingleInstance();

            // The queue receives the shared named thread.
            builder.RegisterType<RemoteResourceDownloadQueue<string, RemoteAssetsPackage>>()
				.AsSelf()
				.SingleInstance()
				.Named<RemoteResourceDownloadQueue<string, RemoteAssetsPackage>>("RemoteAssetsDownloadQueue")
				.WithParameter(ResolvedParameter.ForNamed<ThreadWithContext>("RemoteAssetsManagerSync"));

            // Exposed as the manager interface only under a name, so it does not become the
            // default implementation of that interface.
            builder.RegisterType<RemoteAssetsManager>()
				.AsSelf()
				.SingleInstance()
				.Named<IRemoteResourceManager<string, RemoteAssetsPackage>>("RemoteAssetsManager");

            // No lifetime is set, so each resolve creates a new scheduler under Autofac's default
            // instance-per-dependency lifetime.
            builder.RegisterType<AssetsDownloadScheduler>()
                .AsSelf();

            builder.RegisterType<AssetsDownloadFlow>()
                .AsSelf()
                .SingleInstance();

            // Also instance-per-dependency: every consumer gets its own caching service.
            builder.RegisterType<RemoteAssetsCachingService>()
                .As<IRemoteAssetsCachingService>();

            builder.RegisterType<RemoteAssetsHandler>()
                .As<IRemoteAssetsHandler>()
                .SingleInstance();

            builder.RegisterType<RemoteAssetsTagHandler>()
                .As<IRemoteAssetsTagHandler>()
                .SingleInstance();

            builder.RegisterType<AssetsDownloadPermissionComponent>()
				.As<IAssetsDownloadPermissionComponent>()
				.SingleInstance();

	        builder.RegisterType<RemoteGameAssetsManager>()
		        .SingleInstance();

            builder.RegisterType<RemoteGameAssetsProgressReporter>()
                .SingleInstance();

            // Registered without a name, so unnamed requests for the manager interface resolve
            // this decorator; it receives the named inner manager and the same thread used by the
            // download queue.
            builder.RegisterType<RemoteResourceManagerAODecorator<string, RemoteAssetsPackage>>()
				.As<IRemoteResourceManager<string, RemoteAssetsPackage>>()
				.SingleInstance()
				.WithParameter(ResolvedParameter.ForNamed<ThreadWithContext>("RemoteAssetsManagerSync"))
				.WithParameter(ResolvedParameter.ForNamed<IRemoteResourceManager<string, RemoteAssetsPackage>>("RemoteAssetsManager"));

            // Registered as its concrete type only.
            builder.RegisterType<RemoteResourceListener>()
                .SingleInstance();
        }
	}
}
