/*
 * Reconciles a bundle's expected packages, as reported by the extended provider, with the package
 * records saved in settings and the files on disk. An expected package that matches a stored
 * record by bundle id and file name is initialized only when its file size, version and, unless
 * disabled, zip header all check out. A package without a record is initialized when its file on
 * disk has the expected size and passes the verifier. Files of stored records that are no longer
 * expected, and .zip names derived from binary packages, are then deleted, and both the bundle and
 * settings are overwritten with the expected list.
 */
using Core;
using Evtero.Storage;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using System.Collections.Generic;
using System.Linq;
using Core.Storage;
using System;
using XLog;
using BRITEVEX.RemoteResourcesExtensions.Contracts;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class RemoteAssetsBundleInitializer : IRemoteResourceBundleInitializer<string, RemoteAssetsPackage>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteAssetsBundleInitializer");

        private readonly ExtendedRemoteAssetsProvider _extendedProvider;
        private readonly IRemoteResourceSettings<string, RemoteAssetsPackage> _settings;
        private readonly RemoteAssetsStorage _storage;
        private readonly IRemoteResourceVerifier _verifier;
        private readonly RemoteAssetsContentInitializer _contentInitializer;
        private readonly bool _skipZipHeaderVerification;

        public RemoteAssetsBundleInitializer(ExtendedRemoteAssetsProvider extendedProvider,
            IRemoteResourceSettings<string, RemoteAssetsPackage> settings,
            RemoteAssetsStorage storage, IRemoteResourceVerifier verifier,
            RemoteAssetsContentInitializer contentInitializer,
            IRemoteResourcesSettings resourcesSettings)
        {
            _extendedProvider = extendedProvider;
            _settings = settings;
            _storage = storage;
            _verifier = verifier;
            _contentInitializer = contentInitializer;
            // Read once in the constructor, so a later change to the setting does not affect this
            // instance.
            _skipZipHeaderVerification = resourcesSettings.IsNeedToSkipZipHeaderVerification;
        }

        public void InitializeBundle(RemoteResourceBundle<string, RemoteAssetsPackage> bundle)
        {   
            var packageId = bundle.Id;
            Log.Trace($"Initializing package [{packageId}]");

            var expectedPackages = _extendedProvider.GetRemoteResources(packageId);
            var storedPackages = _settings.Get(packageId);

            foreach (var expectedPackage in expectedPackages)
            {
                var expectedId = expectedPackage.BundleId;
                var expectedFileName = expectedPackage.FileName;

                // Matching needs both bundle id and file name, so a package whose file name
                // changed counts as having no stored record.
                var storedPackage = storedPackages.Find(s => s.BundleId == expectedId && s.FileName == expectedFileName);
                
                if (storedPackage != null)
                {
                    Log.Info($"Found stored package [{packageId}], version [{storedPackage.Version}], expected version [{expectedPackage.Version}]");

                    // stored package is ready to use if it is downloaded and verified
                    if (storedPackage.IsDownloaded)
                    {
                        // Only a stored record marked downloaded is checked; one that is not
                        // downloaded is neither initialized nor reported, and only gets its URL
                        // below.
                        var difference = CalculatePackageCompatbility(storedPackage, expectedPackage);
                        
                        if (difference == PackageDifference.None)
                        {
                            // this package is ready to use
                            expectedPackage.Offset = expectedPackage.Size;
                            // Initialization goes through the thread environment's MarshalAsync
                            // inside RemoteAssetsContentInitializer, so it may finish after this
                            // method returns.
                            _contentInitializer.Initialize(expectedPackage);
                        }
                        else
                        {
                            // A mismatch is only logged. The package stays uninitialized, and its
                            // file is not deleted here, because the leftover pass removes only
                            // records missing from the expected list.
                            Log.Warn($"Package [{storedPackage.BundleId}] verification failed. Difference: {difference}");
                        }
                    }
                }
                else
                {
                    // Without a record, a file may still be on disk; it is accepted when its size
                    // matches and the verifier passes with true as its second argument, where
                    // stored records use false.
                    Log.Info($"No info about existing package [{packageId}], try to find package file in storage.");
                    // try to look in storage
                    if (VerifySize(expectedPackage.FileName, expectedPackage.Size) && _verifier.Verify(expectedPackage, true))
                    {
                        Log.Trace($"Package [{packageId}] exists in storage and valid");
                        // this package is ready to use
                        _contentInitializer.Initialize(expectedPackage);
                    }
                }
                
                // ReSharper disable once PossiblyMistakenUseOfParamsMethod
                expectedPackage.SetUrl(_extendedProvider.ResolveUri(expectedPackage));
            }

            // Runs after the loop, so every expected package has been checked before any file is
            // removed.
            TryDeleteLeftoverResources(expectedPackages, storedPackages);

            // clear bundle and add only expected packages
            bundle.Resources.Clear();
            // The bundle's resource list is replaced in place, and the same list is then saved as
            // the stored records for the next start.
            bundle.Resources.AddRange(expectedPackages);

            // store actual packages in settings
            _settings.Set(bundle.Id, expectedPackages);
        }

        /// <summary>
        /// Checks run in order and the first mismatch wins. The stored file's size is compared with
        /// the expected size, then the versions ordinally ("1.2" and "1.2.0" differ), then the zip
        /// header unless skipping is configured.
        /// </summary>
        private PackageDifference CalculatePackageCompatbility(RemoteAssetsPackage stored,
            RemoteAssetsPackage expected)
        {
            if (!VerifySize(stored.FileName, expected.Size))
            {
                return PackageDifference.Size;
            }

            if (!string.Equals(stored.Version, expected.Version, StringComparison.Ordinal))
            {
                return PackageDifference.Version;
            }

            if (!_skipZipHeaderVerification && !_verifier.Verify(stored, false))
            {
                return PackageDifference.Crc;
            }

            return PackageDifference.None;
        }

        private bool VerifySize(string fileName, int expectedSize)
        {
            // Starts as true, so if GetFileSize throws, the error is logged and the check passes.
            // Otherwise a 0-byte file always fails, even when 0 is expected: actual 1024 against
            // expected 1024 passes, 1000 does not.
            bool result = true;

            try
            {
                int actualSize = _storage.GetFileSize(fileName);
                result = actualSize > 0 && actualSize == expectedSize;
            }
            catch (Exception e)
            {
                Log.Error($"Failed to calculate size of remote resource [{fileName}]", e);
            }

            return result;
        }

        private void TryDeleteLeftoverResources(List<RemoteAssetsPackage> expected, List<RemoteAssetsPackage> stored)
        {
            // The capacity is only a hint; the list can grow past it.
            var all = new List<RemoteAssetsPackage>(Math.Max(expected.Count, stored.Count));

            // The candidates are stored records that are no longer expected plus, for every binary
            // package, its file name with a .zip extension.
            CollectStoredLeftovers(expected, stored, all);
            GeneratePotentialLeftovers(expected, all);

            foreach (var package in all)
            {
                _storage.Directory.File(package.FileName).DeleteSafe();
            }
        }

        private void CollectStoredLeftovers(List<RemoteAssetsPackage> expected, List<RemoteAssetsPackage> stored, List<RemoteAssetsPackage> target)
        {
            foreach (var storedPackage in stored)
            {
                // A stored record is kept when some expected package has the same bundle id and
                // file name, so a version change alone does not make it a leftover.
                if (!expected.Exists(s => s.BundleId == storedPackage.BundleId && s.FileName == storedPackage.FileName))
                {
                    AddUniquePackage(storedPackage, target);
                }
            }
        }

        private void GeneratePotentialLeftovers(List<RemoteAssetsPackage> expected, List<RemoteAssetsPackage> target)
        {
            foreach (var package in expected)
            {
                // Exact equality means a package whose flags combine Binary with other bits is
                // skipped here, unlike the bitwise test in RemoteAssetsContentInitializer.
                if (package.Flags == PackageFlags.Binary)
                {
                    var clone = package.Clone();
                    // ChangeExtension turns a name such as "game7/lobby.bin" into
                    // "game7/lobby.zip" for the clone, which serves only as a deletion candidate.
                    clone.SetFileName(System.IO.Path.ChangeExtension(package.FileName, ".zip"));
                    AddUniquePackage(clone, target);
                }
            }
        }

        private void AddUniquePackage(RemoteAssetsPackage package, List<RemoteAssetsPackage> target)
        {
            // Uniqueness is by the bundle id and file name pair, so the same file is not queued
            // twice.
            if (!target.Exists(s => s.BundleId == package.BundleId && s.FileName == package.FileName))
            {
                target.Add(package);
            }
        }

        /// <summary>
        /// None is 0, and Size, Version and Crc follow as 1, 2 and 3, naming the first check that
        /// failed.
        /// </summary>
        private enum PackageDifference : int
        {
            None = 0,
            Size,
            Version,
            Crc
        }
    }
}
