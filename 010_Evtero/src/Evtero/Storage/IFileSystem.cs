/*
 * File-system abstraction that exposes asset storage and folder paths, and by default an app
 * storage rooted at the user's Personal folder.
 */
using System;

namespace Evtero.Storage
{
	public interface IFileSystem : IDisposable
	{
		IFileStorage AssetStorage { get; }

		IFileStorage CreateAssetStorage(string path);

		string GetFolderPath(SpecialFolder folder);

		IFileStorage AppStorage
		{
			get { return new FileStorage(Environment.GetFolderPath(Environment.SpecialFolder.Personal)); }
		}
	}
}
