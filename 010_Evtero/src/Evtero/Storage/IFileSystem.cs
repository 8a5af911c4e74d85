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
	}
}
