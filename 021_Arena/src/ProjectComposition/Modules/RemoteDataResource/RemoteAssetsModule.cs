/*
 * Builds the remote-asset pipeline for string-keyed RemoteAssetsPackage bundles, with every part a
 * container-wide singleton. Storage, verifier, provider and the inner manager are registered under
 * string names, and the constants below tie each consumer's constructor parameter to the right
 * one. The thread passed to the constructor is shared by the download queue and the manager
 * decorator. Callers asking for IRemoteResourceManager get the decorator, which wraps the named
 * RemoteAssetsManager.
 */
using Autofac;
using Autofac.Core;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Assets.Logic;
using BRITEVEX.Shared.Assets.Model;
using RemoteResources;
using SyncPclStorage;

namespace BRITEVEX.Arena.BootstrapperModules
{
    public class RemoteAssetsModule : Module
    {
        /// <summary>
        /// The caller supplies the thread object; it is only stored here until Load registers it by
        /// name.
        /// </summary>
        public RemoteAssetsModule(ThreadWithContext remoteAssetsThreadWithContext)
        {
            _remoteAssetsThreadWithContext = remoteAssetsThreadWithContext;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<RemoteAssetsEventAggregator>().AsSelf().SingleInstance();
            // The provider is reachable only as itself or by name. Its IDirectory and its
            // IKeyValueStorage both come from the same named assets directory, with the key-value
            // storage created for that directory.
            builder.RegisterType<RemoteAssetsProvider>()
                .AsSelf()
                .SingleInstance()
                .Named<IRemoteResourceProvider<string, RemoteAssetsPackage>>(_remoteAssetsProvider)
                .WithParameter(ResolvedParameter.ForNamed<IDirectory>(_remoteAssetsDirectory))
                .WithParameter((pi, ctx) => pi.ParameterType == typeof(IKeyValueStorage), (pi, ctx) => ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof(IDirectory), ctx.ResolveNamed<IDirectory>(_remoteAssetsDirectory))));

            // Registered by name rather than as IRemoteResourceStorage, so every type below that
            // needs it must name it explicitly, as the verifier, initializer, updater and
            // downloader do.
            builder.RegisterType<RemoteAssetsStorage>().AsSelf()
                .SingleInstance()
                .Named<IRemoteResourceStorage>(_remoteAssetsStorage)
                .WithParameter(ResolvedParameter.ForNamed<IDirectory>(_remoteAssetsDirectory));

            // Settings keep their key-value data in a directory separate from the one the provider
            // and storage use.
            builder.RegisterType<RemoteAssetsSettings>().AsSelf()
                .As<IRemoteResourceSettings<string, RemoteAssetsPackage>>()
                .SingleInstance()
                .WithParameter((pi, ctx) => pi.ParameterType == typeof(IKeyValueStorage), (pi, ctx) => ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof(IDirectory), ctx.ResolveNamed<IDirectory>(_remoteAssetsSettingsDirectory))));

            builder.RegisterType<RemoteAssetsPackageVerifier>()
                .SingleInstance()
                .Named<IRemoteResourceVerifier>(_remoteAssetsVerifier)
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>(_remoteAssetsStorage));

            builder.RegisterType<RemoteAssetsBundleInitializer>().AsSelf()
                .As<IRemoteResourceBundleInitializer<string, RemoteAssetsPackage>>()
                .SingleInstance()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>(_remoteAssetsStorage))
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceVerifier>(_remoteAssetsVerifier));

            builder.RegisterType<RemoteAssetsBundleUpdater>().AsSelf()
                .As<IRemoteResourceBundleUpdater<string, RemoteAssetsPackage>>()
                .SingleInstance()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>(_remoteAssetsStorage));

            // Named so only registrations that ask for this name receive this thread; this module
            // gives ThreadWithContext no unnamed registration.
            builder.RegisterInstance(_remoteAssetsThreadWithContext).Named<ThreadWithContext>(_remoteAssetsThreadWithContextSync).SingleInstance();

            builder.RegisterType<ProgressReporter<string>>().SingleInstance();

            builder.RegisterType<RemoteResourceDownloader<string, RemoteAssetsPackage>>().AsSelf()
                .SingleInstance()
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage>(_remoteAssetsStorage))
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceVerifier>(_remoteAssetsVerifier));

            builder.RegisterType<RemoteResourceBundleRepository<string, RemoteAssetsPackage>>().AsSelf()
                .SingleInstance();

            // AsSelf and Named on one singleton registration share a single instance.
            builder.RegisterType<RemoteResourceDownloadQueue<string, RemoteAssetsPackage>>().AsSelf()
                .SingleInstance()
                .Named<RemoteResourceDownloadQueue<string, RemoteAssetsPackage>>(_remoteAssetsDownloadQueue)
                .WithParameter(ResolvedParameter.ForNamed<ThreadWithContext>(_remoteAssetsThreadWithContextSync));

            // Exposed as itself and by name but not as the interface, so interface consumers reach
            // it only through the decorator registered next.
            builder.RegisterType<RemoteAssetsManager>().AsSelf()
                .SingleInstance()
                .Named<IRemoteResourceManager<string, RemoteAssetsPackage>>(_remoteAssetsManagerName);

            // Remote Assets Manager
            builder.RegisterType<RemoteResourceManagerAODecorator<string, RemoteAssetsPackage>>()
                .As<IRemoteResourceManager<string, RemoteAssetsPackage>>()
                .SingleInstance()
                .WithParameter(ResolvedParameter.ForNamed<ThreadWithContext>(_remoteAssetsThreadWithContextSync))
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceManager<string, RemoteAssetsPackage>>(_remoteAssetsManagerName));
        }

        // FIELDS

        private const string _remoteAssetsProvider = "RemoteAssetsProvider";
        /// <summary>
        /// Each directory name must match an IDirectory registered in the container under exactly
        /// this string, because ResolveNamed throws when none is found.
        /// </summary>
        private const string _remoteAssetsDirectory = "RemoteAssetsDirectory";
        private const string _remoteAssetsSettingsDirectory = "RemoteAssetsSettingsDirectory";
        private const string _remoteAssetsStorage = "RemoteAssetsStorage";
        private const string _remoteAssetsVerifier = "RemoteAssetsVerifier";
        /// <summary>
        /// The value differs from the field name; every registration and lookup here uses the
        /// constant, so they stay in step.
        /// </summary>
        private const string _remoteAssetsThreadWithContextSync = "RemoteAssetsManagerSync";
        private const string _remoteAssetsDownloadQueue = "RemoteAssetsDownloadQueue";
        private const string _remoteAssetsManagerName = "RemoteAssetsManager";

        private readonly ThreadWithContext _remoteAssetsThreadWithContext;
    }
}
