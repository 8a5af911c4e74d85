/*
 * Gives the remote-resource system file access inside one directory, free-space figures from the
 * device, and the version of a bundle's recorded packages. The file members resolve the path
 * through the directory on every call.
 */
using System.IO;
using Core.Storage;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using SYDENOR.Common;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class RemoteAssetsStorage : IRemoteResourceStorage
    {
        private readonly IDirectory _directory;
        private readonly IDeviceRawInfo _deviceInfo;
        private readonly IRemoteResourceSettings<string, RemoteAssetsPackage> _settings;

        public RemoteAssetsStorage(IDirectory directory, IDeviceRawInfo deviceInfo,
            IRemoteResourceSettings<string, RemoteAssetsPackage> settings)
        {
            _deviceInfo = deviceInfo;
            _directory = directory;
            _settings = settings;
        }

        public IDirectory Directory
        {
            get { return _directory; }
        }

        public Stream OpenRead(string path)
        {
            return _directory.File(path).Open(XFileMode.Read);
        }

        public Stream OpenReadWrite(string path)
        {
            return _directory.File(path).Open(XFileMode.ReadWrite);
        }

        public void DeleteFile(string path)
        {
            _directory.File(path).Delete();
        }

        /// <summary>
        /// Returns 0 for a missing file; otherwise returns the file size narrowed to int.
        /// </summary>
        public int GetFileSize(string path)
        {
            if (!_directory.File(path).Exists)
            {
                return 0;
            }

            return (int) _directory.File(path).Size;
        }

        public bool FileExists(string path)
        {
            return _directory.File(path).Exists;
        }

        public long GetAvailableSpace()
        {
            return _deviceInfo.AvailableFreeSpace;
        }

        /// <summary>
        /// Reports the version of the first recorded package, or null when the bundle has none. For
        /// example, a stored list of two packages with versions "5" and "6" yields "5".
        /// </summary>
        public string GetResourceVersion(string bundleId)
        {
            var resources = _settings.Get(bundleId);
            return resources != null && resources.Count > 0 ? resources[0].Version : null;
        }
    }
}
