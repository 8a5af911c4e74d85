/*
 * Checks that a downloaded resource file opens as a valid zip archive by reading it through the
 * storage and running TestArchive on it. The thorough flag only picks which zip strategy type is
 * used, and any exception along the way is logged and reported as false rather than thrown.
 */
using System;
using System.IO;
using Evtero.Zip;
using RemoteResources;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class RemoteResourceVerifier : IRemoteResourceVerifier
    {
        private readonly IRemoteResourceStorage _storage;
        public RemoteResourceVerifier(IRemoteResourceStorage storage)
        {
            _storage = storage;
        }

        public bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough)
        {
            try
            {
                using (Stream stream = _storage.OpenRead(resource.FileName))
                {
                    // thorough selects TestableZipStrategy, otherwise FullZipStrategy is used;
                    // both branches return the TestArchive result directly.
                    if (thorough)
                    {
                        using (var archive = new ZipArchive<TestableZipStrategy>(stream, true))
                        {
                            return archive.TestArchive();
                        }
                    }
                    using (var archive = new ZipArchive<FullZipStrategy>(stream, true))
                    {
                        return archive.TestArchive();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(LogCategory.Machine | LogCategory.Resources,
                          $"Zip validation failed for remote resource '{resource.FileName}'", e);
                return false;
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteResourceVerifier");
    }
}
