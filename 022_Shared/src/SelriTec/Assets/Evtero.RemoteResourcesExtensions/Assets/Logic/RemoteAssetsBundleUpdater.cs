/*
 * Decides whether a bundle's package has a newer version in the provider and, when told to update,
 * resets the package so that it is downloaded again. Both methods look only at the first resource
 * of the bundle. Update does its work through the thread environment's MarshalAsync: it
 * unregisters the package's content, deletes its file, zeroes its offset, calls UpdateVersion and
 * saves the bundle's resources to settings.
 */
using ContentSystem;
using Core;
using Evtero.Storage;
using Evtero.Threading;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using System.Linq;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class RemoteAssetsBundleUpdater : IRemoteResourceBundleUpdater<string, RemoteAssetsPackage>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteAssetsBundleUpdater");

        private readonly IDymanicContentRegistrar _dynamicContentRegistrar;
        private readonly IThreadEnvironment _threadEnvironment;
        private readonly ExtendedRemoteAssetsProvider _provider;
        private readonly IRemoteResourceSettings<string, RemoteAssetsPackage> _settings;
        private readonly IRemoteResourceStorage _storage;

        public RemoteAssetsBundleUpdater(ExtendedRemoteAssetsProvider provider,
            IRemoteResourceSettings<string, RemoteAssetsPackage> settings, IRemoteResourceStorage storage, IDymanicContentRegistrar dynamicContentRegistrar,
            IThreadEnvironment threadEnvironment)
        {
            _provider = provider;
            _settings = settings;
            _storage = storage;
            _dynamicContentRegistrar = dynamicContentRegistrar;
            _threadEnvironment = threadEnvironment;
        }

        /// <summary>
        /// Returns false with an error log when the bundle is empty or the provider has no version
        /// for the package; otherwise returns true when the provider's version differs from the
        /// package's.
        /// </summary>
        public bool HasUpdate(RemoteResourceBundle<string, RemoteAssetsPackage> bundle)
        {
            var package = bundle.Resources.FirstOrDefault();
            if (package == null)
            {
                Log.Error($"Can't check for update, unknown package[{bundle.Id}]!");
                return false;
            }

            if (_provider.HasVersion(package.BundleId))
            {
                return _provider.GetVersion(package.BundleId) != package.Version;
            }
            Log.Error($"There is no version for this package [{package.BundleId}]!");
            return false;
        }

        public void Update(RemoteResourceBundle<string, RemoteAssetsPackage> bundle)
        {
            _threadEnvironment.MarshalAsync(() =>
            {
                var package = bundle.Resources.FirstOrDefault();
                if (package == null)
                {
                    var message = $"Can't update, unknown package[{bundle.Id}]!";
                    Log.Fatal(message);
                    // An empty bundle is logged as fatal and throws inside the marshaled action.
                    throw new RemoteResourceException(message);
                }

                Log.Info($"Preparing for update package[{package.BundleId}]");

                // Unregistering before DeleteFile means the content system no longer lists the
                // package by the time its file is gone.
                _dynamicContentRegistrar.UnregisterContent(package.BundleId, false);

                // need to re-download package
                _storage.DeleteFile(package.FileName);
                package.Offset = 0;

                // UpdateVersion runs before the resources are saved, so the saved record carries
                // the zero offset and whatever UpdateVersion applied.
                _provider.UpdateVersion(package);
                _settings.Set(bundle.Id, bundle.Resources);
            });
        }
    }
}
