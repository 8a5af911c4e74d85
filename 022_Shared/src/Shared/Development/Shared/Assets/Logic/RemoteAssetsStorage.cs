/*
 * Implements remote resource storage on a directory abstraction: file access is delegated to
 * IDirectory, free space comes from device info, and a bundle's installed version is read from the
 * first package in its settings entry.
 */
using System.IO;
using System.Linq;
using RemoteResources;
using BRITEVEX.Shared.Assets.Model;
using BRITEVEX.Shared.Common;
using SyncPclStorage;

namespace BRITEVEX.Shared.Assets.Logic
{
	public class RemoteAssetsStorage : IRemoteResourceStorage
	{
		private readonly IDirectory _directory;

		private readonly IDeviceInfo _deviceInfo;

		private readonly IRemoteResourceSettings<string, RemoteAssetsPackage> _settings;

		public RemoteAssetsStorage (IDirectory directory, IDeviceInfo deviceInfo, IRemoteResourceSettings<string, RemoteAssetsPackage> settings)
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
			return _directory.File (path).Open (SyncFileMode.Open);
		}

		public Stream OpenReadWrite (string path)
		{
			// Append mode places writes after any bytes already in the file.
			return _directory.File (path).Open (SyncFileMode.Append);
		}

		public void DeleteFile(string path)
		{
			_directory.File (path).Delete ();
		}

		public int GetFileSize (string path)
		{
			// A missing file counts as size 0. Existing sizes are narrowed to int.
			if (!_directory.File (path).Exists) {
				return 0;
			} else {
				return (int)_directory.File (path).Size;
			}
		}

		public long GetAvailableSpace()
		{
			return _deviceInfo.AvailableFreeSpace;
		}

        public string GetResourceVersion(string bundleId)
        {
			// Returns null when the settings list for the bundle is empty.
			var resource = _settings.Get (bundleId).FirstOrDefault ();
			if (resource != null) {
				return resource.Version;
			}
			return null;
		}
	}
}
