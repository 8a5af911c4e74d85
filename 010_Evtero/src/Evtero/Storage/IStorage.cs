using System;
using System.IO;

namespace Evtero.Storage
{
	/// <summary>
	/// A tree of named streams (a directory, a zip file, a web folder).
	/// </summary>
	public interface IStorage : IDisposable
	{
		string GetDirectoryName(string path);

		string GetAssetName(string path);

		string CombinePath(string path1, string path2);

		bool StreamExists(string name);

		/// <summary>The stream of the name, or null when there is none.</summary>
		Stream OpenStream(string name);

		StorageEntry[] GetEntries();
	}
}
