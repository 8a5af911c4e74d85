/*
 * Checks that a downloaded asset package file is intact, choosing the check by the package's
 * Binary flag. Verify accepts only asset packages that the provider still lists. It runs a quick
 * structural check and, when thorough is set, compares a CRC-32 of the whole file with the hex
 * value the provider holds for the package. Binary packages are read through the resource storage
 * in one shared stream. Zip packages are tested through a file storage rooted at the injected
 * directory, and the zip and CRC helpers turn any exception into a false result.
 */
using System;
using System.IO;
using Core.Storage;
using Core.Utils;
using Evtero.Resource.Package;
using Evtero.Storage;
using Evtero.Utils;
using Evtero.Zip;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using XLog;
using StopwatchHelper = SYDENOR.Common.Utils.StopwatchHelper;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class RemoteAssetsPackageVerifier : IRemoteResourceVerifier
    {
        /// <summary>
        /// Chunk size in bytes for reading the file while computing CRC-32.
        /// </summary>
        private const int BufferSize = 4096;

        private readonly ExtendedRemoteAssetsProvider _provider;
        private readonly IRemoteResourceStorage _storage;
        private readonly IDirectory _directory;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RemoteAssetsPackageVerifier));

        public RemoteAssetsPackageVerifier(IRemoteResourceStorage storage, ExtendedRemoteAssetsProvider provider, IDirectory directory)
        {
            _provider = provider;
            _storage = storage;
            _directory = directory;
        }

        public bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough)
        {
            // A null resource throws, while a non-null resource of any other type is rejected with
            // false.
            var package = resource as RemoteAssetsPackage;
            if (package == null)
            {
                if (resource == null)
                {
                    Log.Fatal("Resource is null");
                    throw new ArgumentNullException(nameof(resource));
                }

                Log.Error($"Not supported resource [{resource.BundleId}] type [{resource.GetType()}]");
                return false;
            }

            // The provider's current entry supplies the expected checksum; with no entry, the file
            // is treated as incompatible.
            var remote = _provider.GetPackage(package.BundleId);
            if (remote == null)
            {
                Log.Warn($"Incompatible Package[{package.BundleId}] version[{package.Version}]");
                return false;
            }

            using (StopwatchHelper.Profile($"Verifying {package.FileName} file. Thorough is {thorough}"))
            {
                string fileName = package.FileName;
                // Crc32 is a hexadecimal string, so "1A2B" parses to 6699. It is parsed before the
                // thorough test, so a non-hex value throws even for a quick check.
                uint crc32 = Convert.ToUInt32(remote.Crc32, 16);

                if ((package.Flags & PackageFlags.Binary) == PackageFlags.Binary)
                {
                    Log.Info($"Verifying binary package {fileName}");
                    using (Stream stream = _storage.OpenRead(fileName))
                    {
                        // A nonzero result from PackageFile.CheckFile counts as valid; the CRC is
                        // computed only after that passes.
                        bool isValid = PackageFile.CheckFile(stream, 1630754387u, false) != 0;
                        Log.Info($"File {fileName} validation result after PackageFile.CheckFile: {isValid}");
                        if (isValid && thorough)
                        {
                            // The check has already moved the stream, so it is rewound to hash the
                            // file from its first byte.
                            stream.Position = 0;
                            isValid = stream.CalculateCrc32(BufferSize) == crc32;
                        }

                        Log.Info($"File {fileName} final validation result: {isValid}");
                        return isValid;
                    }
                }
                else
                {
                    Log.Info($"Verifying zip package {fileName}");
                    bool isValid = VerifyZip(fileName);
                    Log.Info($"File {fileName} validation result after VerifyZip: {isValid}");
                    if (isValid && thorough)
                        isValid = VerifyCrc32(fileName, crc32);

                    Log.Info($"File {fileName} final validation result: {isValid}");
                    return isValid;
                }
            }
        }

        /// <summary>
        /// Opens the file under the injected directory and tests the whole archive. Errors while
        /// opening or testing are logged and yield false.
        /// </summary>
        private bool VerifyZip(string fileName)
        {
            bool isValid = false;

            try
            {
                using (var source = new StorageStreamSource(new FileStorage(_directory.Path), fileName))
                using (var zipFile = new ZipArchive<FullZipStrategy>(source, true))
                {
                    isValid = zipFile.TestArchive();
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Failed to validate zip for remote resource [{fileName}]", ex);
            }

            if (!isValid)
            {
                Log.Info($"Zip validation failed for remote resource [{fileName}]");
            }

            return isValid;
        }

        /// <summary>
        /// Hashes the file in its own stream, used only after a zip test passes. Read errors are
        /// logged and yield false.
        /// </summary>
        private bool VerifyCrc32(string fileName, uint expected)
        {
            var isValid = false;

            try
            {
                using (Stream stream = _storage.OpenRead(fileName))
                    isValid = expected == stream.CalculateCrc32(BufferSize);
            }
            catch (Exception ex)
            {
                Log.Error($"Failed to calculate crc32 remote resource [{fileName}]", ex);
            }

            if (!isValid)
            {
                Log.Info($"Crc32 validation failed for remote resource [{fileName}]");
            }

            return isValid;
        }
    }
}
