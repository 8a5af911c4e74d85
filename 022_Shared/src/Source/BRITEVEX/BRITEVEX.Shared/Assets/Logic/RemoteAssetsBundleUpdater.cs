/*
 * Decides whether a remote assets bundle is out of date and prepares it to be downloaded again.
 * Both methods look only at the first resource in the bundle: HasUpdate compares its Version with
 * the provider's latest, and Update unregisters the package, deletes its file, resets download
 * progress and saves the bundle to settings.
 */
using System.Linq;
using RemoteResources;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Resources;
using BRITEVEX.Shared.Assets.Model;

namespace BRITEVEX.Shared.Assets.Logic
{
    public class RemoteAssetsBundleUpdater
        : IRemoteResourceBundleUpdater<string, RemoteAssetsPackage>
    {
        readonly ResourceManager _resourceManager;
        readonly RemoteAssetsProvider _provider;
        readonly IRemoteResourceSettings<string, RemoteAssetsPackage> _settings;
        readonly IRemoteResourceStorage _storage;
        readonly IRemoteResourceLogger _logger;

        public RemoteAssetsBundleUpdater(
            RemoteAssetsProvider provider,
            IRemoteResourceSettings<string, RemoteAssetsPackage> settings,
            IRemoteResourceStorage storage,
            IRemoteResourceLogger logger,
            ResourceManager resourceManager)
        {
            _provider = provider;
            _settings = settings;
            _storage = storage;
            _logger = logger;
            _resourceManager = resourceManager;
        }

        public bool HasUpdate(RemoteResourceBundle<string, RemoteAssetsPackage> bundle)
        {
            var package = bundle.Resources.FirstOrDefault();
            // An empty bundle is reported as having no update rather than failing, while Update
            // throws in the same case.
            if (package == null)
            {
                _logger.Error(string.Format("Can't check for update, unknown package[{0}]!", bundle.Id));
                return false;
            }
            return _provider.GetLastVersion(package.BundleId).Version != package.Version;
        }

        public void Update(RemoteResourceBundle<string, RemoteAssetsPackage> bundle)
        {

            var package = bundle.Resources.FirstOrDefault();
            if (package == null)
            {
                var message = string.Format("Can't update, unknown package[{0}]!", bundle.Id);
                _logger.Fatal(message);
                throw new RemoteResourceException(message);
            }

            _logger.Info(string.Format("Preparing for update package[{0}]", package.BundleId));
            // Unregistering comes before deleting, so the resource manager stops serving the
            // package before its file disappears.
            _resourceManager.RemoveExternalResource(package.BundleId);
            _storage.DeleteFile(package.FileName);

            package.Offset = 0;
            // Offset 0 makes the next download start from the first byte; saving afterwards keeps
            // settings in step with the reset offset and whatever SetLastVersion changed on the
            // package.
            _provider.SetLastVersion(package);
            _settings.Set(bundle.Id, bundle.Resources);
        }
    }
}
