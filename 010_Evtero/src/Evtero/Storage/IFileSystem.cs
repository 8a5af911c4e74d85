using System;

namespace Evtero.Storage
{
	/// <summary>
	/// The device's files: the app's assets (read only) and the paths of its special folders.
	/// </summary>
	public interface IFileSystem : IDisposable
	{
		IFileStorage AssetStorage { get; }

		IFileStorage CreateAssetStorage(string path);

		string GetFolderPath(SpecialFolder folder);

		/// <summary>
		/// The app's own writable files (downloaded packages under "RemoteResources", settings...): the user's personal
		/// folder, as the Android directories module roots them.
		/// </summary>
		IFileStorage AppStorage
		{
			get { return new FileStorage(Environment.GetFolderPath(Environment.SpecialFolder.Personal)); }
		}
	}
}
