/*
 * Gives file access, free-space figures and version lookup for downloaded resource archives, all
 * through the injected IDirectory and IDeviceInfo. Paths are resolved against _directory on every
 * call, so each method works on whatever that directory holds at that moment. GetResourceVersion
 * builds on OpenRead: it opens the archive, reads a JSON entry from it and falls back to
 * DefaultVersion whenever the entry is missing or any step in the chain throws.
 */
using System;
using System.IO;
using Evtero;
using Evtero.Zip;
using Newtonsoft.Json;
using RemoteResources;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;
using SyncPclStorage;
using XLog;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class RemoteResourceStorage : IRemoteResourceStorage
    {
        private const string ResourceVersionFileName = "version.info";
        /// <summary>
        /// Returned in place of a real version whenever one can't be read, so GetResourceVersion
        /// never returns null.
        /// </summary>
        private const string DefaultVersion = "1.0.0";

        private readonly IDirectory _directory;
        private readonly IDeviceInfo _deviceInfo;
        public RemoteResourceStorage(IDirectory directory, IDeviceInfo deviceInfo)
        {
            _directory = directory;
            _deviceInfo = deviceInfo;
        }

        public Stream OpenRead(string path)
        {
            return _directory.File(path).Open(SyncFileMode.Open);
        }

        public Stream OpenReadWrite(string path)
        {
            return _directory.File(path).Open(SyncFileMode.Create);
        }

        public void DeleteFile(string path)
        {
            _directory.File(path).Delete();
        }

        public int GetFileSize(string path)
        {
            // A missing file reports size 0 instead of throwing, so callers can't tell a missing
            // file from an empty one.
            if (!_directory.File(path).Exists)
            {
                return 0;
            }

            return (int)_directory.File(path).Size;
        }

        public long GetAvailableSpace()
        {
            return _deviceInfo.AvailableFreeSpace;
        }

        public string GetResourceVersion(string path)
        {
            try
            {
                Log.Debug(LogCategory.Resources, $"Get resource version from path {path}");

                using (Stream stream = OpenRead(path))
                using (var archive = new ZipArchive<FullZipStrategy>(stream, true))
                {
                    ZipArchiveEntry entry = archive.GetEntry(ResourceVersionFileName);
                    if (entry == null)
                    {
                        return DefaultVersion;
                    }

                    string text;
                    using (var sr = new StreamReader(entry.OpenStream()))
                    {
                        text = sr.ReadToEnd();
                    }

                    if (text == null)
                    {
                        return DefaultVersion;
                    }

                    // If the entry holds the JSON literal null, the cast gives null and reading
                    // Version throws; the catch below then also returns DefaultVersion.
                    var fileDescription =
                        (ResourceFileDescription)JsonConvert.DeserializeObject(text, typeof(ResourceFileDescription));

                    return fileDescription.Version ?? DefaultVersion;
                }
            }
            catch (Exception e)
            {
                Log.Warn(LogCategory.Resources, $"Unable to get resource version from path {path}", e);
                return DefaultVersion;
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteResourceStorage");

        public class ResourceFileDescription
        {
            public string Version;
            public string MinAppVersion;
        }
    }
}
