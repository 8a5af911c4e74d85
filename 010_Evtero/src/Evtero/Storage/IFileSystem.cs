using System;

namespace Evtero.Storage
{
	/// <summary>
	/// The device's files: the app's assets (read only) and the paths of its special folders.
	/// </summary>
	public interface IFileSystem : IDisposable
	{
		IFileStorage AssetStorage { get; }

		/// <summary>The app's own writable files (Android's Personal folder: downloaded packages, remote resources, caches).</summary>
		IFileStorage AppStorage
		{
			get { return new FileStorage(Environment.GetFolderPath(Environment.SpecialFolder.Personal)); }
		}

		IFileStorage CreateAssetStorage(string path);

		string GetFolderPath(SpecialFolder folder);
	}
}
