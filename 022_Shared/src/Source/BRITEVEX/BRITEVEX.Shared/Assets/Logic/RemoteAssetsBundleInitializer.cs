/*
 * Reconciles the asset packages offered for a remote bundle with what local settings say was
 * stored and with the files actually on disk. InitializeBundle picks a version for each package
 * and checks any existing file by size and by the verifier. Each valid file is recorded as
 * complete and registered through InitializeRemoteAssetsPackage, which adds its folder to the
 * resource manager and then publishes the package id on the event aggregator. Finally the bundle's
 * resource list is replaced by the reconciled packages, and the same list is written back to
 * settings for the next run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Storage;
using RemoteResources;
using SYDENOR.Common.Resources;
using BRITEVEX.Shared.Assets.Model;
using BRITEVEX.Shared.Extensions;

namespace BRITEVEX.Shared.Assets.Logic
{
    public class RemoteAssetsBundleInitializer
        : IRemoteResourceBundleInitializer<string, RemoteAssetsPackage>
    {
        readonly RemoteAssetsProvider _provider;
        readonly ResourceManager _resourceManager;
        readonly IRemoteResourceSettings<string, RemoteAssetsPackage> _settings;
        readonly RemoteAssetsStorage _storage;
        readonly IRemoteResourceVerifier _verifier;
        readonly IRemoteResourceLogger _logger;
        readonly RemoteAssetsEventAggregator _eventAggregator;

        public RemoteAssetsBundleInitializer(
            RemoteAssetsProvider provider,
            ResourceManager resourceManager,
            IRemoteResourceSettings<string, RemoteAssetsPackage> settings,
            RemoteAssetsStorage storage,
            IRemoteResourceVerifier verifier,
            IRemoteResourceLogger logger,
            RemoteAssetsEventAggregator eventAggregator)
        {
            _provider = provider;
            _resourceManager = resourceManager;
            _settings = settings;
            _storage = storage;
            _verifier = verifier;
            _logger = logger;
            _eventAggregator = eventAggregator;
        }

        public void InitializeBundle(RemoteResourceBundle<string, RemoteAssetsPackage> bundle)
        {
            var bundleId = bundle.Id;
            _logger.Info(string.Format("Initializing package [{0}]", bundleId));

            var packages = _provider.GetRemoteResources(bundleId);
            var storedPackages = _settings.Get(bundleId);

            foreach (var package in packages)
            {
                var expectedId = package.BundleId;
                var expectedFileName = package.FileName;
                var versions = _provider.GetVersions(expectedId);

                // Stored entries are matched on both bundle id and file name, so a package whose
                // file name changed is handled as if nothing had been stored.
                var stored = storedPackages.Find(s => s.BundleId == expectedId && s.FileName == expectedFileName);
                if (stored != null)
                {
                    // Keeps the stored version if the provider still lists it, otherwise falls
                    // back to the last listed one, which relies on the list not being empty; e.g.
                    // stored "3" with listed "1","2" resolves to "2".
                    var version = versions.FirstOrDefault(v => v.Version == stored.Version);
                    version = version ?? versions.Last();

                    package.Version = version.Version;
                    _logger.Info(string.Format(
                        "Found stored package [{0}], version [{1}], expected version [{2}]",
                        bundleId, stored.Version, package.Version));

                    if (stored.IsDownloaded)
                    {
                        if (VerifySize(stored.FileName, version.Size) &&
                            _verifier.Verify(stored, false))
                        {
                            // Offset equal to Size marks the file as fully present, so nothing is
                            // downloaded; the updater resets Offset to 0 when it deletes the file.
                            _logger.Info(string.Format(
                                "Package [{0}] exists in storage and seems to be valid",
                                bundleId));
                            package.Offset = version.Size;
                            package.Size = version.Size;

                            InitializeRemoteAssetsPackage(expectedId);
                        }
                        else
                        {
                            // mark this package for update
                            package.Version = versions.Last().Version;
                        }
                    }
                }
                else
                {
                    _logger.Info(string.Format("No info about existing package [{0}], try to find package file in storage.", bundleId));

                    // With no settings entry, the file on disk is checked only against the newest
                    // version, and the verifier gets true here instead of false.
                    var version = versions.Last();
                    package.Version = version.Version;
                    if (VerifySize(package.FileName, version.Size) &&
                        _verifier.Verify(package, true))
                    {
                        //
                        // this is FIX for case when remote assets has been downloaded, but isn't stored in local settings
                        // The fix allows to prevent multiple Remote Assets downloading at applicatin
                        //
                        _logger.Info(string.Format("Package [{0}] exists in storage and valid",
                            bundleId));

                        package.Offset = version.Size;
                        package.Size = version.Size;

                        InitializeRemoteAssetsPackage(expectedId);
                    }
                }

                package.Url = _provider.ResolveUri(package);
            }

            bundle.Resources.Clear();
            bundle.Resources.AddRange(packages);

            _settings.Set(bundle.Id, packages);
        }

        /// <summary>
        /// Expects the package files in a sub-folder named by packageId under the storage
        /// directory; registration comes before the event so a subscriber such as
        /// RequestPackageHandler can use the resources as soon as it is told.
        /// </summary>
        public void InitializeRemoteAssetsPackage(string packageId)
        {
            _logger.Info(string.Format("Registering remote assets package[{0}]...", packageId));
            IFileStorage packageStorage = new FileStorage(_storage.Directory.Path).CreateSubStorage(packageId);

            _resourceManager.AddExternalResourcesAs(packageStorage, packageId);
            _eventAggregator.RemoteAssetsPackageInitialized.OnNext(packageId);
        }

        /// <summary>
        /// Passes only when the size is positive and equal to expected, e.g. 2048 on disk against
        /// 2048 expected; an empty file fails even if 0 is expected. If reading the size throws,
        /// the flag keeps its initial true, so the check passes and the verifier alone decides.
        /// </summary>
        bool VerifySize(string fileName, int expected)
        {
            var isSizeValid = true;
            try
            {
                var size = _storage.GetFileSize(fileName);
                isSizeValid = size > 0 && size == expected;
            }
            catch (Exception e)
            {
                _logger.Fatal(string.Format("Failed to calculate size of remote resource [{0}]", fileName), e);
            }

            if (!isSizeValid)
            {
                _logger.Error(string.Format("Size validation failed for remote resource [{0}]", fileName));
            }

            return isSizeValid;
        }
    }
}
